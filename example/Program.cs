// Example host: the start of the game; loads scene 0 and runs frames while it reads typed commands (Unity's player loop is not available here).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Setup();
		string prefs = Environment.GetEnvironmentVariable("FLIGHT_PREFS");
		if (string.IsNullOrEmpty(prefs))
			prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".flightgame_prefs");
		StandIn.PrefsFile = prefs;
		// FLIGHT_MODE=Free plays the demo build (GameModeManager's mode in the menu scene).
		string mode = Environment.GetEnvironmentVariable("FLIGHT_MODE");
		if (!string.IsNullOrEmpty(mode))
			FrontScenes.Mode = (GameModeManager.GameMode)Enum.Parse(typeof(GameModeManager.GameMode), mode, true);
		StandIn.LoadScene(0);
		StandIn.Step();
		bool echo = Console.IsInputRedirected;
		if (!echo) Console.WriteLine("Type commands, one a line (help lists them).");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (echo) Console.WriteLine("> " + line);
			Commands.Run(line);
			if (Commands.Quitting) break;
			StandIn.Step();
		}
	}
}
