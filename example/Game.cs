// Example host: registers the game's scenes in build order and its prefabs (Unity's build settings and assets are not available here).
using UnityEngine;

public static class Game
{
	public static void Setup()
	{
		StandIn.Reset();
		Commands.Reset();
		StandIn.RegisterScene("menu", FrontScenes.BuildMenu);
		StandIn.RegisterScene("missions", FrontScenes.BuildMissions);
		StandIn.RegisterScene("main", MainScene.Build);
		StandIn.RegisterScene("locations", FrontScenes.BuildLocations);
		AircraftPrefabs.Register();
		MissionPrefabs.Register();
	}
}
