/*
 * Tests how the flight scene starts offline and online through Photon, and cover spawn-spot
 * clearance, failure messages, pause, restart and the glider winch. Each test first sets prefs or
 * fake peer state. It then loads the main scene, advances scripted time with "wait" commands or
 * Until, and checks the loaded scene, prefs, logs and spawned objects. Parked and PeerAt put other
 * aircraft on spawn spots, so the tests can check which free spot the player gets or that the
 * clearance times out. Online failures end on the menu, where the stored return message is shown
 * as text.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FlightStartTests : GameTest
{
	const string Heli = "MainPrefabs/Aircrafts/heli_H-19_player";

	static void Offline(string aircraft)
	{
		LoadMain(aircraft, 1);
	}

	// As Fly online, the location select and an earlier aircraft pick leave the prefs.
	static void Online()
	{
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		PlayerPrefs.SetString(Utils.keyPlayerName, "Ann");
		PlayerPrefs.SetString(Utils.keyLocationName, FrontScenes.Locations[1]);
		PlayerPrefs.SetString(Utils.keyPlayerPrefabPathNetwork, "plane_A-1H_player_network");
		// The prefs are written before the load, so the main scene starts with them; a later test
		// finds PhotonNetwork.playerName equal to "Ann" and the A-1H as the player.
		Do("load main");
	}

	static void Until(Func<bool> done, float seconds = 5)
	{
		for (float t = 0; t < seconds && !done(); t += StandIn.FrameTime) StandIn.Step();
		Assert.True(done());
	}

	/// <summary>
	/// Invariant culture keeps a dot as the decimal mark in command strings, whatever culture the
	/// machine uses.
	/// </summary>
	static string N(float v) { return v.ToString(CultureInfo.InvariantCulture); }

	static void AssertAt(GameObject go, string spot, float tolerance = 0.5f)
	{
		// Only x and z are compared, so height is ignored; both axes must be within the tolerance,
		// and a failure prints both positions.
		Vector3 a = go.transform.position, b = Find(spot).transform.position;
		Assert.True(Mathf.Abs(a.x - b.x) < tolerance && Mathf.Abs(a.z - b.z) < tolerance, go.name + " at " + a + ", " + spot + " at " + b);
	}

	// An aircraft parked on the spot (offline: nobody flies it).
	static void Parked(string spot)
	{
		Transform t = Find(spot).transform;
		// The observer prefab only occupies the spot and is not tagged as the player, so the spawn
		// logic must treat that spot as busy.
		Object.Instantiate(Resources.Load("MainPrefabs/Observers/heli_H-34_player_observer"), t.position, t.rotation);
	}

	// A peer's aircraft standing at the spot: spawned, then its first state sent; returns its view ID.
	int PeerAt(string owner, string spot)
	{
		Do("peer spawn heli_H-19_player_network " + spot + " " + owner);
		// Takes the last space-separated word of the last printed line, so this depends on the
		// spawn command printing the view ID last.
		string id = printed[printed.Count - 1].Substring(printed[printed.Count - 1].LastIndexOf(' ') + 1);
		Vector3 p = Find(spot).transform.position;
		Do("peer move " + id + " " + N(p.x) + " " + N(p.y) + " " + N(p.z));
		return int.Parse(id);
	}

	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	static GameObject Player() { return GameObject.FindGameObjectWithTag(Utils.tagPlayer); }

	[Fact]
	public void OfflineStartLoadsColliderMissionTerrainThenSpawnsAtFirstFreeSpot()
	{
		// A lock value of 0 makes mission 2 selectable; without it mission 2 shows btnLocked in
		// the front-end tests.
		PlayerPrefs.SetInt(Utils.keyMissionLock + 2, 0);
		Do("load missions", "tap btnNext", "tap btnSelect", "tap btnTakeOff");
		Until(() => Application.loadedLevelName == "main");
		Do("wait 0.5");
		string percent = Text("txtCounter");
		// Half a second in, the counter must be between "0%" and "100%", which shows the loading
		// runs over several frames.
		Assert.True(percent.EndsWith("%") && percent != "0%" && percent != "100%", percent);
		// Parked while loading, so spot 1 is already busy when the clearance runs and the player
		// ends on SpawnSpot2.
		Parked("SpawnSpot1");
		Do("wait 1");
		Assert.Null(Find("txtCounter"));
		foreach (Transform part in Find("Airbase").transform) Assert.NotNull(part.GetComponent<MeshCollider>());
		Assert.NotNull(Find("Mission2(Clone)"));
		// The mission index chosen in the picker is gone once the mission has loaded.
		Assert.False(PlayerPrefs.HasKey(Utils.keyMissionIndex));
		Assert.NotNull(Find("Terrain_Default(Clone)"));
		Assert.True(Logged("Wind at: Calm"));
		Assert.NotNull(Find("TakeoffClearance"));
		// No player exists before the clearance finishes; it appears about 2.2 s later.
		Assert.Null(Player());
		Do("wait 2.2");
		AssertAt(Player(), "SpawnSpot2");
		Assert.Equal("heli_H-19_player(Clone)", Player().name);
		Assert.Null(Find("TakeoffClearance"));
	}

	[Fact]
	public void WithoutSavedMissionIndexMissionOneLoads()
	{
		Offline(Heli);
		// Deleted before any scene time passes; with no stored index the scene loads mission 1.
		PlayerPrefs.DeleteKey(Utils.keyMissionIndex);
		Do("wait 1.2");
		Assert.NotNull(Find("Mission1(Clone)"));
	}

	[Fact]
	public void OfflineNoFreeSpotInTimeStoresMessageAndReturnsToMissions()
	{
		Offline(Heli);
		foreach (string spot in new[] { "SpawnSpot1", "SpawnSpot2", "SpawnSpot3", "SpawnSpot4" }) Parked(spot);
		// After 11 s with all four spots busy the player still has not spawned; 1.5 s later the
		// scene returns to missions, with the message stored in prefs rather than shown.
		Do("wait 11");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Null(Player());
		Do("wait 1.5");
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToObtainClearance, PlayerPrefs.GetString(Utils.keyReturnMessage));
	}

	[Fact]
	public void OnlineStartCreatesRoomWhenNoneHasSpaceMakesWindAndSpawnsThroughPhoton()
	{
		// Only a room without space exists, so the client must create its own room and become
		// master.
		Do("peer room full 10");
		Online();
		Do("wait 1.2");
		Assert.StartsWith("room_", PhotonNetwork.room.name);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.True(Logged("Wind at: Calm"));
		// As master this client owns the wind object.
		Assert.True(((WindObjectNET)Object.FindObjectOfType(typeof(WindObjectNET))).photonView.isMine);
		Do("wait 2.2");
		PhotonView view = Find("FlightEnvironment").GetComponent<GameManager>().player.GetComponent<PhotonView>();
		Assert.True(view.isMine);
		Assert.Equal("Ann", PhotonNetwork.playerName);
		AssertAt(Player(), "SpawnSpot1");
		Assert.Equal("plane_A-1H_player(Clone)", Player().name);
		Do("wait 0.2");
		// 0.2 s after spawning, the fake cloud holds a sent state for the player's view ID.
		Assert.NotNull(PhotonCloud.Sent(view.viewID.ID));
	}

	[Fact]
	public void OnlineJoinsARoomWithSpaceAndGetsItsAircraft()
	{
		// The "open" room still has space, so the client joins it and is not master.
		Do("peer room full 10", "peer room open 3");
		Online();
		Do("wait 1.2");
		Assert.Equal("open", PhotonNetwork.room.name);
		Assert.False(PhotonNetwork.isMasterClient);
		Do("wait 3");
		// Without the master's wind object no clearance runs, so no player spawns.
		Assert.Null(Player());
		// the room's master makes the wind; its copy here starts the clearance and blows on the aircraft
		PhotonCloud.PeerSpawn("WindObject", Vector3.zero, Quaternion.identity, "peer1", (int)SimWind.WindDirection.East, 6f, 4f);
		Do("wait 3");
		Assert.True(Logged("Wind at: East"));
		Vector3 wind = Player().GetComponent<SimAircraft>().vWind;
		// An east wind shows as negative x and near-zero z in vWind.
		Assert.True(wind.x < 0 && Mathf.Abs(wind.z) < 0.01f, "wind from the east: " + wind);
	}

	[Fact]
	public void UnreachableServerStoresMessageAndReturnsToMenu()
	{
		Do("net off");
		Online();
		Do("wait 1.2");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToConnect, Text("ReturnMessage"));
	}

	[Fact]
	public void JoinFailureStoresMessageAndReturnsToMenu()
	{
		Do("peer room open 3");
		Online();
		Until(() => Logged("Joining room open"));
		// Raising the room to 10 pilots between the join request and its answer makes the join
		// fail.
		Do("peer room open 10", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToJoinGame, Text("ReturnMessage"));
	}

	[Fact]
	public void CreateFailureStoresMessageAndReturnsToMenu()
	{
		Online();
		Until(() => Logged("Create new room"));
		// another pilot takes the room name first
		Do("peer room room_" + PhotonNetwork.time.ToString() + " 1", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToCreateGame, Text("ReturnMessage"));
	}

	[Fact]
	public void LostConnectionStoresMessageAndReturnsToMenu()
	{
		Online();
		// 3.3 s covers the connect (about 1.2 s) plus the clearance (about 2.2 s).
		Do("wait 3.3");
		Assert.NotNull(Player());
		Do("net drop", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utils.msgConnectionFailed, Text("ReturnMessage"));
	}

	[Fact]
	public void OnlineNoFreeSpotInTimeStoresMessageAndDisconnects()
	{
		Online();
		Do("wait 1.2");
		PeerAt("Bob", "SpawnSpot1");
		PeerAt("Cy", "SpawnSpot2");
		PeerAt("Di", "SpawnSpot3");
		PeerAt("Ed", "SpawnSpot4");
		// With all four spots taken by peers, 12 s runs past the clearance timeout, and the client
		// disconnects before going to the menu.
		Do("wait 12");
		Assert.False(PhotonNetwork.connected);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToObtainClearance, Text("ReturnMessage"));
	}

	[Fact]
	public void PlayersJoiningAndLeavingAreAnnounced()
	{
		Online();
		Do("wait 1.2", "peer join Cy");
		Assert.Contains("Label: Cy has joined.", StandIn.GUIItems);
		Do("peer leave Cy");
		Assert.Contains("Label: Cy has left.", StandIn.GUIItems);
	}

	[Fact]
	public void PeerAircraftIsAnObserverWithOwnerNameFollowingItsStatesAndGear()
	{
		Online();
		Do("wait 1.2");
		int id = PeerAt("Bob", "SpawnSpot3");
		GameObject obs = Find("heli_H-19_player_observer(Clone)");
		Assert.Equal("Bob", obs.GetComponent<OwnerInfo>().ownerName);
		AssertAt(obs, "SpawnSpot3");
		GameObject gear = obs.GetComponent<StateSyncNET>().observerLandingGear;
		Assert.True(gear.activeSelf);
		Vector3 from = obs.transform.position;
		// The trailing "1" is part of this move command; after one frame z has moved only part of
		// the 10 units, so the observer is interpolated and does not jump.
		Do("peer move " + id + " " + N(from.x) + " " + N(from.y) + " " + N(from.z + 10) + " 1");
		float z = obs.transform.position.z;
		Assert.True(z > from.z + 0.1f && z < from.z + 5, "after one frame z " + z);
		Do("wait 1.2");
		// The observer reaches the target z within one decimal place.
		Assert.Equal(from.z + 10, obs.transform.position.z, 1);
		Do("wait 2");
		Assert.False(gear.activeSelf);
	}

	[Fact]
	public void PauseFreezesTimeAfterCameraMoveResumesAndEndGameReturnsToMissions()
	{
		Offline(Heli);
		Do("wait 3.1", "tap tapStart", "tap tapPause");
		CameraMover mover = Find("UICamera").GetComponent<CameraMover>();
		Assert.Equal(2, mover.currentIndex);
		// The pause tap first moves the camera to index 2; time stays at 1 until the move ends
		// about 0.3 s later.
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.3");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Button: Resume", StandIn.GUIItems);
		Assert.Contains("Button: End Game", StandIn.GUIItems);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Player().rigidbody.constraints);
		// the app suspended while paused leaves the pause as it is
		Do("pause", "resume", "gui Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, mover.currentIndex);
		// Resume restores camera index 1 and lifts the rigidbody freeze.
		Assert.Equal(RigidbodyConstraints.None, Player().rigidbody.constraints);
		Do("wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Do("tap tapPause", "wait 0.3", "gui End Game", "wait 0.1");
		// End Game sets the time scale back to 1 before the missions scene loads.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void EndGameOnlineDisconnects()
	{
		Online();
		Do("wait 3.3", "tap tapStart", "tap tapPause", "wait 0.3", "gui End Game", "wait 0.1");
		Assert.False(PhotonNetwork.connected);
		// Online, End Game disconnects and goes to the menu instead of missions.
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RestartRepeatsClearanceAndMovesAircraftToFreeSpot()
	{
		Offline(Heli);
		Do("wait 3.1", "tap tapStart");
		GameObject player = Player();
		// a hit from the other side destroys it: the mission-failed panel offers restart
		player.SendMessage("Damage", new Vector2(500, 0));
		Do("wait 0.2", "tap tapRestartGame", "wait 1.1");
		Assert.NotNull(Find("TakeoffClearance"));
		// During the repeated clearance the same player object waits on SpawnSpot1.
		AssertAt(player, "SpawnSpot1");
		// its own aircraft still stands on the first spot
		Do("wait 2");
		Assert.Null(Find("TakeoffClearance"));
		Assert.Same(player, Player());
		// The same object is reused and moved to the next spot; it is not spawned again.
		AssertAt(player, "SpawnSpot2");
	}

	[Fact]
	public void RestartWithEverySpotBusyWaitsForClearanceUntilItTimesOut()
	{
		Offline(Heli);
		Do("wait 3.1", "tap tapStart");
		foreach (string spot in new[] { "SpawnSpot2", "SpawnSpot3", "SpawnSpot4" }) Parked(spot);
		Player().SendMessage("Damage", new Vector2(500, 0));
		Do("wait 0.2", "tap tapRestartGame", "wait 4");
		// 4 s into the restart the clearance is still waiting, because spots 2 to 4 are parked and
		// the player blocks spot 1.
		Assert.NotNull(Find("TakeoffClearance"));
		Do("wait 10");
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.Equal(Utils.msgFailedToObtainClearance, PlayerPrefs.GetString(Utils.keyReturnMessage));
	}

	[Fact]
	public void AppSuspendPausesOnlyARunningGame()
	{
		Offline(Heli);
		Do("wait 2", "pause", "wait 0.5");
		// At 2 s the aircraft has not spawned yet (other tests wait 3.1 s), so the suspend leaves
		// time running.
		Assert.Equal(1f, Time.timeScale);
		Do("wait 1", "pause", "wait 0.3");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, Find("UICamera").GetComponent<CameraMover>().currentIndex);
	}

	[Fact]
	public void StartPanelCalibratesTiltAndStartsMission()
	{
		Offline(Heli);
		Do("wait 3.1", "tilt 0 -0.4 -0.9", "tap tapStart");
		// The tilt's y value becomes the pitch calibration when the start panel is tapped.
		Assert.Equal(-0.4f, Player().GetComponent<SimAircraftControl>().pitchCalibrate, 3);
		Assert.Equal(1, Find("UICamera").GetComponent<CameraMover>().currentIndex);
		NaviText radio = Find("FlightEnvironment").GetComponent<NaviText>();
		// A total time of zero means the radio has nothing queued yet.
		Assert.Equal(0f, radio.totalTime);
		// the mission's briefing is queued on the radio 3 s later
		Do("wait 3.1");
		Assert.True(radio.totalTime > 0);
	}

	[Fact]
	public void WinchPullsGliderAlongRunwayAndReleasesItInTheAir()
	{
		Offline("Prefabs/Aircrafts/glider_ASK21_player");
		Do("wait 3.1", "tap tapStart", "tap tapReadyForTakeoff", "wait 2");
		GameObject glider = Player();
		SimAircraftControl control = glider.GetComponent<SimAircraftControl>();
		// After 2 s of winch pull the glider is rolling along z at more than 10 units per second
		// with the hook still attached.
		Assert.True(glider.rigidbody.velocity.z > 10);
		Assert.False(control.hookReleased);
		Do("wait 13");
		Assert.True(control.hookReleased);
		// After 13 more seconds the hook has released, and the glider is above height 100.
		Assert.True(glider.transform.position.y > 100, "released at " + glider.transform.position);
	}
}
