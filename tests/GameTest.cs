using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine with the example's scenes and prefabs, driven by the
/// example's own commands as a player would type them.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> printed = new List<string>();

	protected GameTest()
	{
		FrontScenes.Mode = GameModeManager.GameMode.Full;
		Game.Setup();
		PhotonCloud.Reset();
		StandIn.Log = s => { };
		Commands.Print = printed.Add;
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Commands.Run(c);
			StandIn.Step();
		}
	}

	// Scene "main" offline, with the prefs the front end leaves: the aircraft's path and the mission.
	protected static void LoadMain(string aircraftPath, int mission)
	{
		PlayerPrefs.SetString(Utils.keyPlayerPrefabPathOffline, aircraftPath);
		PlayerPrefs.SetInt(Utils.keyMissionIndex, mission);
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 0);
		Do("load main");
	}

	protected static GameObject Find(string name)
	{
		return Commands.Find(name);
	}

	protected static bool Logged(string text)
	{
		return StandIn.LogLines.Exists(l => l.Contains(text));
	}
}
