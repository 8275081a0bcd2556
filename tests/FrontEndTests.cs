/*
 * Tests the front-end scenes: the menu splash and its links, the mission, aircraft and location
 * pickers, aircraft unlocks, and how the demo (Free) and Full modes differ. The tests drive the
 * scenes with taps, GUI presses, typing and waits. They check prefs the front end leaves for the
 * flight scene, logged URL lines, and which panel the camera faces. AssertPanel compares only the
 * camera's x position with a panel's x. AssertAircraft checks an aircraft page by its title and by
 * exactly which one of four action buttons is shown.
 */
using UnityEngine;
using Xunit;

public class FrontEndTests : GameTest
{
	/// <summary>
	/// Lock keys are spelled out in full, in the form the front end stores them.
	/// </summary>
	const string H34Lock = "keyAircraftLock_2.display_h-34_prefab", A1HLock = "keyAircraftLock_3.display_a-1h_prefab";

	/// <summary>
	/// An object counts as shown only while Find returns it.
	/// </summary>
	static bool Shown(string name) { return Find(name) != null; }

	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	// The camera of the scene stands at that panel.
	static void AssertPanel(string panel)
	{
		// Panels lie apart along x, so x alone tells which panel the camera faces; the values must
		// match to one decimal place.
		Assert.Equal(Find(panel).transform.position.x, Camera.main.transform.position.x, 1);
	}

	static void AssertAircraft(string title, string button)
	{
		Assert.Equal(title, Text("txtTitle"));
		// Exactly the named button must be shown and the other three hidden; passing a name
		// outside this list asserts that all four are hidden.
		foreach (string b in new[] { "btnTakeOff", "btnFreeUnlock", "btnDownloadFullVersion", "btnLocked" })
			Assert.Equal(b == button, Shown(b));
	}

	static void ToMenu() { Do("load menu", "tap backGround"); }

	[Fact]
	public void SplashShowsReturnMessageForFiveSecondsOnceAndBackgroundGoesToMenu()
	{
		PlayerPrefs.SetString(Utils.keyReturnMessage, "Connection lost.");
		Do("load menu");
		// The menu shows the stored message and deletes the key at once, so a second load shows
		// nothing.
		Assert.Equal("Connection lost.", Text("ReturnMessage"));
		Assert.False(PlayerPrefs.HasKey(Utils.keyReturnMessage));
		Do("wait 4.5");
		Assert.True(Shown("ReturnMessage"));
		Do("wait 1");
		// The message is still up at 4.5 s and gone by 5.5 s.
		Assert.False(Shown("ReturnMessage"));
		AssertPanel("SplashPanel");
		Do("tap backGround");
		AssertPanel("MenuPanel");
		Do("load menu");
		Assert.False(Shown("ReturnMessage"));
		AssertPanel("SplashPanel");
	}

	[Fact]
	public void GameModeAndPlatformStoreTheirFlagsAndDefaults()
	{
		Do("load menu");
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyDemoMode));
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyDevelopmentMode));
		Assert.Equal(Utils.IOS_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL));
		Assert.Equal(Utils.IOS_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL_Full));
		Assert.Equal(2, PlayerPrefs.GetInt(Utils.keyTextureResolution));
		// Loading the menu writes these mode, store and view defaults.
		Assert.Equal(80f, PlayerPrefs.GetFloat(Utils.keyViewDefaultFOV));
	}

	[Fact]
	public void MainMenuOpensItsPagesReadmeAndQuits()
	{
		ToMenu();
		Do("tap tapWebsite", "tap tapHelp", "tap tapFacebook", "tap tapRateMe");
		Assert.True(Logged("URL: " + Utils.WebsiteURL));
		Assert.True(Logged("URL: " + Utils.CustomerSupportURL));
		Assert.True(Logged("URL: " + Utils.FaceBookPageURL));
		Assert.True(Logged("URL: " + Utils.IOS_FULL_AppStoreURL));
		Do("tap tapReadme");
		AssertPanel("ReadmePanel");
		Do("tap tapBack");
		AssertPanel("MenuPanel");
		Assert.False(Logged("QUIT"));
		Do("tap tapQuitGame");
		Assert.True(Logged("QUIT"));
	}

	[Fact]
	public void MissionsShowsLoadingAndLoadsMissionsASecondLaterOffline()
	{
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		ToMenu();
		Do("tap tapMissions");
		AssertPanel("LoadingPanel");
		// Missions clears the online flag and the location, then switches scenes between 0.5 s and
		// 1.1 s after the tap.
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyPlayOnline));
		Assert.False(PlayerPrefs.HasKey(Utils.keyLocationName));
		Do("wait 0.5");
		Assert.Equal("menu", Application.loadedLevelName);
		Do("wait 0.6");
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void DemoSendsFlyOnlineToPromotionAndPresetsMissions()
	{
		FrontScenes.Mode = GameModeManager.GameMode.Free;
		ToMenu();
		Do("tap tapFlyOnline");
		AssertPanel("PromotionPanel");
		Assert.DoesNotContain("Window: Enter Your Name", StandIn.GUIItems);
		// In demo mode the online flag is never written, and exactly one URL is logged for the
		// download tap.
		Assert.False(PlayerPrefs.HasKey(Utils.keyPlayOnline));
		Do("tap tapDownloadFullVersion");
		Assert.Single(StandIn.LogLines, l => l.StartsWith("URL: "));
		Do("tap tapBack");
		AssertPanel("MenuPanel");
		Do("tap tapMissions", "wait 1.1");
		Assert.Equal("Terrain_Zeltweg_Austria", PlayerPrefs.GetString(Utils.keyLocationName));
		// Demo mode presets the Zeltweg location and the glider before missions loads.
		Assert.Equal("Prefabs/Aircrafts/glider_ASK21_player", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline));
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void FlyOnlineNameWindowCapsTheNameAndConnectLoadsLocations()
	{
		ToMenu();
		Do("tap tapFlyOnline");
		AssertPanel("PlayerNamePanel");
		Assert.Contains("Window: Enter Your Name", StandIn.GUIItems);
		Assert.Contains("TextField: Guest", StandIn.GUIItems);
		Do("gui Abort");
		AssertPanel("MenuPanel");
		Assert.DoesNotContain("Window: Enter Your Name", StandIn.GUIItems);
		Do("tap tapFlyOnline", "type Maverick99");
		// Of the typed "Maverick99", the field keeps only "Maverick", and Connect stores that same
		// value.
		Assert.Contains("TextField: Maverick", StandIn.GUIItems);
		Do("gui Connect");
		AssertPanel("LoadingPanel");
		Assert.Equal("Maverick", PlayerPrefs.GetString(Utils.keyPlayerName));
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyPlayOnline));
		Do("wait 0.5");
		Assert.Equal("menu", Application.loadedLevelName);
		Do("wait 0.6");
		Assert.Equal("locations", Application.loadedLevelName);
		ToMenu();
		Do("tap tapFlyOnline");
		// The stored name refills the field on the next visit.
		Assert.Contains("TextField: Maverick", StandIn.GUIItems);
	}

	[Fact]
	public void BackgroundMusicGoesOnFromThePreviousSceneButTheMenuStartsIt()
	{
		Do("load menu", "wait 3", "load missions");
		float saved = PlayerPrefs.GetFloat(Utils.BGMusicPosition);
		AudioSource music = Find("BGMusic").GetComponent<AudioSource>();
		// Leaving the menu after 3 s saves the music position, and missions resumes playback from
		// it.
		Assert.InRange(saved, 2.9f, 3.3f);
		Assert.True(music.isPlaying);
		Assert.InRange(music.time, saved, saved + 0.2f);
		Do("wait 1", "load menu");
		// The menu always starts the music from 0, whatever position was saved.
		Assert.InRange(Find("BGMusic").GetComponent<AudioSource>().time, 0f, 0.2f);
	}

	[Fact]
	public void MissionSelectStepsAndPicksOnlyAnUnlockedMission()
	{
		Do("load missions");
		Assert.Equal("Mission 1", Text("txtMissionTitle"));
		Assert.False(Shown("btnPrev"));
		Do("tap btnNext");
		Assert.Equal("Mission 2", Text("txtMissionTitle"));
		Assert.False(Shown("btnSelect"));
		// Mission 2 is locked by default, so its page shows btnLocked in place of btnSelect.
		Assert.True(Shown("btnLocked"));
		Do("tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext");
		Assert.Equal("Mission 8", Text("txtMissionTitle"));
		Assert.False(Shown("btnNext"));
		// Seven taps go from Mission 8 back to Mission 1; stepping alone never writes the mission
		// index.
		for (int i = 0; i < 7; i++) Do("tap btnPrev");
		Assert.False(PlayerPrefs.HasKey(Utils.keyMissionIndex));
		Do("tap btnSelect");
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyMissionIndex));
		Assert.False(Shown("MissionSelectPanel"));
		AssertPanel("AircraftSelectPanel");
		Assert.Equal("H-19 Chickasaw", Text("txtTitle"));
	}

	[Fact]
	public void AircraftSelectStepsToTheEndAndTakeOffStoresBothPaths()
	{
		Do("load missions", "tap btnSelect");
		AssertAircraft("H-19 Chickasaw", "btnTakeOff");
		Assert.False(Shown("btnPrev"));
		// Mission 1 lists four aircraft, so three taps reach the last one, where btnNext hides.
		Do("tap btnNext", "tap btnNext", "tap btnNext");
		AssertAircraft("A-1H Skyraider", "btnTakeOff");
		Assert.False(Shown("btnNext"));
		Do("tap btnTakeOff");
		AssertPanel("TakeOffPanel");
		Do("wait 1.1");
		Assert.Equal("MainPrefabs/Aircrafts/plane_A-1H_player", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline));
		// Take-off stores both the offline resource path and the network prefab name.
		Assert.Equal("plane_A-1H_player_network", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathNetwork));
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void LocationSelectCountsPilotsPerPageAndFliesThere()
	{
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		// Each peer room command gives a name, a pilot count and a location; Zeltweg's rooms add
		// up to 3 + 2 = 5 pilots on page 0.
		Do("peer room Alpha 3 Terrain_Zeltweg_Austria", "peer room Bravo 2 Terrain_Zeltweg_Austria",
			"peer room Charlie 1 Terrain_River_Valley", "load locations", "wait 5");
		Assert.Equal("5 pilots online", Text("txtPilotsOnline"));
		Assert.False(Shown("btnBack"));
		Do("tap btnNext");
		AssertPanel("LocationPage1");
		Assert.False(Shown("btnNext"));
		Do("wait 5");
		// The next page's count shows after another 5 s, with "pilot" in the singular for 1.
		Assert.Equal("1 pilot online", Text("txtPilotsOnline"));
		Do("tap btnBack");
		AssertPanel("LocationPage0");
		// Fly before the page's delayed connect: the flight scene connects on its own and stays
		Do("tap btnNext", "wait 1", "tap btnFly");
		AssertPanel("LoadingPanel");
		Do("wait 3.2");
		Assert.Equal("Terrain_River_Valley", PlayerPrefs.GetString(Utils.keyLocationName));
		Assert.Equal("main", Application.loadedLevelName);
		Do("wait 3");
		// Three more seconds later the client is still in main with a room, so the front end's own
		// delayed connect did not pull it away.
		Assert.Equal("main", Application.loadedLevelName);
		Assert.NotNull(PhotonNetwork.room);
	}

	[Fact]
	public void OfflineLocationsHideStatsAndMainMenuSkipsTheSplashOnce()
	{
		Do("load locations");
		// Offline, the location pages hide the pilot statistics.
		Assert.False(Shown("txtPilotsOnline"));
		Do("tap btnMainMenu", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		AssertPanel("MenuPanel");
		// Main Menu goes straight to the menu panel, and the skip flag is used up, so the next
		// load shows the splash again.
		Assert.False(PlayerPrefs.HasKey(Utils.keySkipSplash));
		Do("load menu");
		AssertPanel("SplashPanel");
	}

	[Fact]
	public void AircraftListFollowsTheMissionAndAbortReopensTheLastPick()
	{
		PlayerPrefs.SetInt(Utils.keyMissionLock + 2, 0);
		Do("load missions", "tap btnNext", "tap btnSelect");
		Assert.Equal(2, PlayerPrefs.GetInt(Utils.keyMissionIndex));
		Do("tap btnNext");
		AssertAircraft("H-34 Choctaw", "btnFreeUnlock");
		// Mission 2 lists only H-19 and H-34, so H-34 is the last page.
		Assert.False(Shown("btnNext"));
		Do("tap btnAbort", "wait 0.1");
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.False(Shown("AircraftSelectPanel"));
		// Abort reopens missions on the mission last picked, with the aircraft panel hidden.
		Assert.Equal("Mission 2", Text("txtMissionTitle"));
	}

	[Fact]
	public void LikeAndRateUnlockTheirAircraftForGood()
	{
		Do("load menu", "load missions", "tap btnSelect", "tap btnNext");
		AssertAircraft("H-34 Choctaw", "btnFreeUnlock");
		// The H-34 lock starts at 1 here, and its page offers the free unlock.
		Assert.Equal(1, PlayerPrefs.GetInt(H34Lock));
		Do("tap btnFreeUnlock");
		AssertPanel("FreeUnlockPanel");
		Do("tap btnLike", "tap btnAbortBonus");
		Assert.True(Logged("URL: " + Utils.FaceBookPageURL));
		AssertPanel("AircraftSelectPanel");
		Do("tap btnNext");
		AssertAircraft("UH-1D Huey Gunship", "btnFreeUnlock");
		Do("tap btnFreeUnlock", "tap btnRateMe", "tap btnAbortBonus");
		Assert.True(Logged("URL: " + Utils.IOS_FULL_AppStoreURL));
		Do("tap btnPrev");
		// After Like, the H-34 offers take-off, and it still does after the missions scene
		// reloads.
		AssertAircraft("H-34 Choctaw", "btnTakeOff");
		Do("load missions", "tap btnSelect", "tap btnNext", "tap btnNext");
		AssertAircraft("UH-1D Huey Gunship", "btnTakeOff");
	}

	[Fact]
	public void StoredLockWinsOverThePrefabFreeFliesLockedFullVersionDoesNot()
	{
		PlayerPrefs.SetInt("keyAircraftLock_1.display_h-19_prefab", 1);
		PlayerPrefs.SetInt(A1HLock, 1);
		Do("load menu", "load missions", "tap btnSelect");
		AssertAircraft("H-19 Chickasaw", "btnTakeOff");
		Do("tap btnNext", "tap btnNext", "tap btnNext");
		// The same stored value leaves the H-19 flyable but the A-1H locked.
		AssertAircraft("A-1H Skyraider", "btnLocked");
	}

	[Fact]
	public void DemoOffersTheFullVersionForFullVersionAircraftLockedOrNot()
	{
		FrontScenes.Mode = GameModeManager.GameMode.Free;
		Do("load menu", "load missions", "tap btnSelect");
		AssertAircraft("H-19 Chickasaw", "btnTakeOff");
		Do("tap btnNext", "tap btnNext", "tap btnNext");
		AssertAircraft("A-1H Skyraider", "btnDownloadFullVersion");
		Do("tap btnDownloadFullVersion");
		Assert.True(Logged("URL: " + Utils.IOS_FULL_AppStoreURL));
		PlayerPrefs.SetInt(A1HLock, 1);
		Do("load missions", "tap btnSelect", "tap btnNext", "tap btnNext", "tap btnNext");
		// In demo mode the A-1H offers the full version whether or not its lock is set.
		AssertAircraft("A-1H Skyraider", "btnDownloadFullVersion");
	}

	// Flies mission 1 from the missions scene and completes it; then the next mission's state shows in the picker.
	static void CompleteMission1AndPickMission2()
	{
		// Ten seconds is enough for the load and the clearance before the mission is completed.
		Do("load missions", "tap btnSelect", "tap btnTakeOff", "wait 10");
		// What MissionManager sends after the mission's last waypoint.
		Find("Mission1(Clone)").BroadcastMessage("MissionCompleted");
		// After completion the mission picker is reloaded explicitly and stepped to Mission 2.
		Do("wait 1.5", "load missions", "tap btnNext");
	}

	[Fact]
	public void CompletedMission1UnlocksMission2ButNotInDemo()
	{
		FrontScenes.Mode = GameModeManager.GameMode.Free;
		Do("load menu");
		CompleteMission1AndPickMission2();
		Assert.Equal("Mission 2", Text("txtMissionTitle"));
		// Completing mission 1 in demo mode leaves Mission 2 locked.
		Assert.False(Shown("btnSelect"));
		FrontScenes.Mode = GameModeManager.GameMode.Full;
		Do("load menu");
		CompleteMission1AndPickMission2();
		Assert.True(Shown("btnSelect"));
		Do("tap btnSelect");
		// In Full mode the completion unlocks Mission 2, and selecting it stores index 2.
		Assert.Equal(2, PlayerPrefs.GetInt(Utils.keyMissionIndex));
	}
}
