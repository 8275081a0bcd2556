// Example host: the front-end scenes 0 "menu", 1 "missions" and 3 "locations", wired as Unity's inspector would (no editor here). Blank art.
using UnityEngine;

public static class FrontScenes
{
	// The build's mode (GameModeManager in the menu scene); tests may set Free for the demo paths.
	public static GameModeManager.GameMode Mode = GameModeManager.GameMode.Full;

	// The aircraft select displays (EX-FLIGHT registers them under DisplayPath) offered per mission.
	public const string DisplayPath = "MainPrefabs/Displays/";
	// Index 0 is mission 1 (also the inspector's default list); missions past the table use its last row.
	const string H19 = "1.display_h-19_prefab", H34 = "2.display_h-34_prefab", UH1D = "4.display_uh-1d_prefab", A1H = "3.display_a-1h_prefab";
	public static string[][] MissionAircraft = {
		new[] { H19, H34, UH1D, A1H },
		new[] { H19, H34 },
		new[] { H19, H34 },
		new[] { UH1D, H34, H19, A1H },
	};
	public static string[] Locations = { "Terrain_Zeltweg_Austria", "Terrain_River_Valley" };

	// A camera tagged MainCamera that moves between the panel spots and feeds taps to TouchInput.
	static CameraMover MakeCamera(string name, int startIndex, float[] spotsX, bool startMusic)
	{
		GameObject go = Kit.Obj(name, null, spotsX[startIndex], 0, -10, "MainCamera");
		Camera cam = go.AddComponent<Camera>();
		cam.fieldOfView = 60;
		go.AddComponent<AudioListener>();
		TouchInput input = go.AddComponent<TouchInput>();
		input.firstCamera = cam;
		input.RayLen = 100;
		CameraMover mover = go.AddComponent<CameraMover>();
		mover.currentIndex = startIndex;
		mover.positions = new Transform[spotsX.Length];
		GameObject spots = Kit.Obj("CameraSpots");
		for (int i = 0; i < spotsX.Length; i++)
			mover.positions[i] = Kit.Obj("CamPos" + i, spots, spotsX[i], 0, 0).transform;

		GameObject music = Kit.Obj("BGMusic", go);
		AudioSource src = music.AddComponent<AudioSource>();
		src.clip = AudioClip.Create("BGMusic", 44100 * 180, 2, 44100, false, true);
		src.loop = true;
		src.playOnAwake = true;
		music.AddComponent<BGMusicContinousPlayer>().startBG = startMusic;
		return mover;
	}

	// A tappable button: a collider for TouchInput's ray and a TouchReceiver that tells target.
	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target)
	{
		GameObject go = Kit.Obj(name, parent, x, y, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(2.5f, 1, 0.2f);
		TouchReceiver r = go.AddComponent<TouchReceiver>();
		r.touchEventTarget = target;
		r.allowTap = true;
		r.allowDrag = false;
		return go;
	}

	// The click a panel plays on each tap (its manager calls audio.Play()).
	static void Click(GameObject go)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = AudioClip.Create("Click", 4410, 1, 44100, false, false);
		a.playOnAwake = false;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		TextMesh tm = Kit.Obj(name, parent, x, y, 0).AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	public static void BuildMenu()
	{
		// Panels: 0 splash, 1 main menu, 2 readme, 3 loading, 4 player name (OnGUI window), 5 promotion (demo).
		CameraMover mover = MakeCamera("MenuCamera", 0, new float[] { 0, 20, 40, 60, 80, 100 }, true);

		GameObject settings = Kit.Obj("GameSettings");
		settings.AddComponent<GameModeManager>().gameMode = Mode;
		Light sun = Kit.Obj("Sun", null, 0, 50, 0).AddComponent<Light>();
		sun.type = LightType.Directional;
		sun.shadows = LightShadows.Soft;
		settings.AddComponent<PlatformSettings>().sunLight = sun;
		// The Oculus messenger's helper lives across scene loads (its DontDestroyOnLoad): made at the first load only.
		if (Object.FindObjectOfType(typeof(MessengerHelper)) == null)
			Kit.Obj("OVRMessenger").AddComponent<MessengerHelper>();

		GameObject splash = Kit.Obj("SplashPanel", null, 0, 0, 0);
		splashManager sm = splash.AddComponent<splashManager>();
		sm.camMover = mover;
		GameObject bg = Button("backGround", splash, 0, 0, splash);
		bg.transform.localPosition = new Vector3(0, 0, 1);
		bg.GetComponent<BoxCollider>().size = new Vector3(18, 12, 0.2f);
		// On the camera, in front of it: a return that stores a message also skips to the menu panel.
		sm.returnMessage = Text("ReturnMessage", mover.gameObject, 0, -3);
		sm.returnMessage.transform.localPosition = new Vector3(0, -3, 10);

		GameObject menu = Kit.Obj("MenuPanel", null, 20, 0, 0);
		menuManager mm = menu.AddComponent<menuManager>();
		mm.camMover = mover;
		mm.lowResFont = new Font();
		mm.hiResFont = new Font();
		Button("tapMissions", menu, -4, 2, menu);
		Button("tapFlyOnline", menu, 4, 2, menu);
		Button("tapReadme", menu, -6, -1, menu);
		Button("tapWebsite", menu, -3, -1, menu);
		Button("tapHelp", menu, 0, -1, menu);
		Button("tapFacebook", menu, 3, -1, menu);
		Button("tapRateMe", menu, 6, -1, menu);
		Button("tapQuitGame", menu, 0, -4, menu);

		GameObject readme = Kit.Obj("ReadmePanel", null, 40, 0, 0);
		readme.AddComponent<readmeManager>().camMover = mover;
		Text("ReadmeText", readme, 0, 2, "Readme");
		Button("tapBack", readme, -6, -4, readme);

		Text("LoadingText", Kit.Obj("LoadingPanel", null, 60, 0, 0), 0, 0, "Loading...");
		Kit.Obj("PlayerNamePanel", null, 80, 0, 0);

		GameObject promo = Kit.Obj("PromotionPanel", null, 100, 0, 0);
		promo.AddComponent<promotionManager>().camMover = mover;
		Button("tapBack", promo, -6, -4, promo);
		Button("tapDownloadFullVersion", promo, 0, -1, promo);
	}

	public static void BuildMissions()
	{
		// Camera spots: 0 free unlock, 1 mission and aircraft select (same place), 2 take-off loading.
		CameraMover mover = MakeCamera("MissionsCamera", 1, new float[] { -20, 0, 20 }, false);
		GameObject ui = Kit.Obj("MissionsUI");

		GameObject mp = Kit.Obj("MissionSelectPanel", ui, 0, 0, 0);
		GameObject ap = Kit.Obj("AircraftSelectPanel", ui, 0, 0, 0);
		MissionSelectManager ms = mp.AddComponent<MissionSelectManager>();
		ms.panel = mp;
		ms.aircraftSelectPanel = ap;
		ms.camMover = mover;
		ms.btnPrev = Button("btnPrev", mp, -7, 0, mp).GetComponent<TouchReceiver>();
		ms.btnNext = Button("btnNext", mp, 7, 0, mp).GetComponent<TouchReceiver>();
		ms.btnSelect = Button("btnSelect", mp, 0, -3, mp);
		ms.btnLocked = Text("btnLocked", mp, 0, -3, "Locked").gameObject;
		Button("btnMainMenu", mp, -6, -4.5f, mp);
		ms.txtTitle = Text("txtMissionTitle", mp, 0, 2);
		ms.missionTitles = new string[8];
		for (int i = 0; i < 8; i++) ms.missionTitles[i] = "Mission " + (i + 1);

		AircraftSelectManager am = ap.AddComponent<AircraftSelectManager>();
		Click(ap);
		am.camMover = mover;
		am.display_prefab_path = DisplayPath;
		am.display_prefab_names = MissionAircraft[0];
		am.displayPosition = Kit.Obj("DisplayPosition", ap, 0, 0.5f, 3).transform;
		am.txtTitle = Text("txtTitle", ap, 0, 4);
		am.txtHistory = Text("txtHistory", ap, -5, 2);
		am.txtArmament = Text("txtArmament", ap, 5, 2);
		am.txtPerformance = Text("txtPerformance", ap, 5, -1);
		am.btnPrev = Button("btnPrev", ap, -7, 0, ap);
		am.btnNext = Button("btnNext", ap, 7, 0, ap);
		am.btnTakeOff = Button("btnTakeOff", ap, 0, -3.5f, ap);
		am.btnFreeUnlock = Button("btnFreeUnlock", ap, 0, -3.5f, ap);
		am.btnDownloadFullVersion = Button("btnDownloadFullVersion", ap, 0, -3.5f, ap);
		am.btnLocked = Text("btnLocked", ap, 0, -3.5f, "Locked").gameObject;
		Button("btnAbort", ap, -6, -4.5f, ap);
		AircraftFilter af = ap.AddComponent<AircraftFilter>();
		af.selectManager = am;
		string[][] lists = new string[10][];
		for (int i = 0; i < 10; i++) lists[i] = MissionAircraft[Mathf.Min(i, MissionAircraft.Length - 1)];
		af.mission1 = lists[0]; af.mission2 = lists[1]; af.mission3 = lists[2]; af.mission4 = lists[3]; af.mission5 = lists[4];
		af.mission6 = lists[5]; af.mission7 = lists[6]; af.mission8 = lists[7]; af.mission9 = lists[8]; af.mission10 = lists[9];
		ap.SetActive(false);

		GameObject fp = Kit.Obj("FreeUnlockPanel", ui, -20, 0, 0);
		Text("txtFreeUnlock", fp, 0, 2, "Like or rate to unlock");
		Button("btnLike", fp, -3, 0, ap);
		Button("btnRateMe", fp, 3, 0, ap);
		Button("btnAbortBonus", fp, 0, -3, ap);

		Text("LoadingText", Kit.Obj("TakeOffPanel", ui, 20, 0, 0), 0, 0, "Loading...");
	}

	public static void BuildLocations()
	{
		// Camera spots: 0 and 1 the location pages, 2 unused, 3 take-off loading.
		CameraMover mover = MakeCamera("LocationsCamera", 0, new float[] { 0, 20, 40, 60 }, false);

		GameObject pages = Kit.Obj("LocationPages");
		for (int i = 0; i < Locations.Length; i++)
			Text("txtLocation" + i, Kit.Obj("LocationPage" + i, pages, 20 * i, 0, 0), 0, 2, Locations[i]);
		Text("LoadingText", Kit.Obj("LoadingPanel", pages, 60, 0, 0), 0, 0, "Loading...");

		GameObject manager = Kit.Obj("LocationsManager");
		Click(manager);
		LocationsSelectManager lm = manager.AddComponent<LocationsSelectManager>();
		lm.panel = pages;
		lm.camMover = mover;
		lm.locationNames = Locations;

		// The controls ride on the camera, so they are on screen on every page.
		GameObject controls = Kit.Obj("Controls", mover.gameObject, 0, 0, 10);
		lm.controls = controls;
		lm.btnBack = Button("btnBack", controls, -7, 0, manager).GetComponent<TouchReceiver>();
		lm.btnNext = Button("btnNext", controls, 7, 0, manager).GetComponent<TouchReceiver>();
		lm.btnSelect = Button("btnFly", controls, 0, -3, manager).GetComponent<TouchReceiver>();
		Button("btnMainMenu", controls, -6, -4.5f, manager);

		GameObject stats = Kit.Obj("NetworkStats");
		NetworkStats ns = stats.AddComponent<NetworkStats>();
		ns.textDisplay = Text("txtPilotsOnline", controls, 0, -1.5f, "connecting...");
		lm.netStats = ns;
	}
}
