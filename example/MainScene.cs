// Example host: scene 2 "main", the flight scene, built as Unity's inspector would have wired it (no scene files here). Blank art.
using UnityEngine;
using static AircraftPrefabs;

public static class MainScene
{
	public static void Build()
	{
		// A very low density, so fog only hides far terrain.
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.0002f;

		// ---------- the flight environment: managers, mission, terrain, airbase, spawn spots ----------
		GameObject env = Obj("FlightEnvironment", null, 0, 0, 0, "FlightEnvironment");
		GameManager gm = Add<GameManager>(env);
		GameManagerLOCAL local = Add<GameManagerLOCAL>(env);
		GameManagerNET net = Add<GameManagerNET>(env);
		// The game manager reaches its local and network managers through these fields, all three
		// on one object.
		gm.gameManagerLOCAL = local;
		gm.gameManagerNET = net;
		MissionLoader ml = Add<MissionLoader>(env);
		ml.gameManager = gm;
		Add<RoomManagerNET>(env);
		NaviText navi = Add<NaviText>(env);
		navi.guiStyle = new GUIStyle();
		navi.guiStyle.fontSize = 20;
		Audio(env);

		GameObject wind = Obj("WindManager", env, 0, 0, 0, "WindManager");
		Add<WindManagerNET>(wind).windObjectPrefab = Load("WindObject");
		// The wind starts calm.
		Add<SimWind>(wind).windDir = SimWind.WindDirection.Calm;

		TerrainLoader tl = Add<TerrainLoader>(Obj("TerrainLoader", env));
		tl.gameManager = gm;
		tl.terrainPath = TerrainPath;

		// The airbase's parts get their mesh colliders one by one with a % counter; then GameStart goes up to the managers.
		GameObject airbase = Obj("Airbase", env);
		// The mesh colliders are added to the children of this transform, so every Part below must
		// be made under airbase.
		AutoAddMeshCollider am = Add<AutoAddMeshCollider>(airbase);
		am.parentTransform = airbase.transform;
		gm.terrainGameObj = airbase;
		// The -1 sign sinks the paving, so the runway's 1-unit slab runs from -1 up to ground
		// level.
		Part(airbase, "Runway", 0, -100, 40, 1, 1200, -1);
		Part(airbase, "Taxiway", 25, -400, 30, 1, 40, -1);
		Part(airbase, "Apron", 90, -325, 100, 1, 250, -1);
		Part(airbase, "Helipad", 150, -150, 30, 1, 30, -1);
		// Hangars stand at z -420, -360, -300 and -240, 60 apart.
		for (int i = 0; i < 4; i++) Part(airbase, "Hangar" + (i + 1), 175, -420 + 60 * i, 30, 10, 40);
		Part(airbase, "Tower", 60, -150, 6, 20, 6);
		// Barracks stand at z -360, -330, -300 and -270.
		for (int i = 0; i < 4; i++) Part(airbase, "Barracks" + (i + 1), -60, -360 + 30 * i, 10, 4, 20);
		Part(airbase, "FuelTank1", -60, -200, 6, 6, 6);
		Part(airbase, "FuelTank2", -60, -185, 6, 6, 6);
		Part(airbase, "Bunker1", -80, -100, 8, 3, 8);
		Part(airbase, "Bunker2", -80, -60, 8, 3, 8);
		Part(airbase, "RadarBase", 60, -100, 8, 4, 8);
		Part(airbase, "Fence1", 230, -300, 1, 2, 300);
		Part(airbase, "Fence2", -100, -300, 1, 2, 300);
		MultiPartLoader mp = Add<MultiPartLoader>(Obj("AirbaseExtras", env, 200, 0, 100));
		mp.prefabPathAndName = "MainPrefabs/Airbase_prefabs/Hangars";
		GameObject radar = Obj("RadarDish", env, 60, 8, -100);
		Shape(radar, 6, 3, 1);
		Add<AutoRotate>(radar).rotateSpeed = 0.02f;
		GameObject beacon = Obj("Beacon", env, 60, 21, -150);
		Shape(beacon, 1, 1, 1);
		AutoChild ac = Add<AutoChild>(beacon);
		// Finds the Tower by name, so it only works because the Tower Part above was made first;
		// before that this gives null.
		ac.targetParent = airbase.transform.Find("Tower");
		ac.delay = 1;
		GameObject sock = Obj("Windsock", env, 30, 40, -300);
		Shape(sock, 1, 6, 1, 3);
		Add<SnapOnTerrain>(sock);

		// spawn spots, in the order GameManager tries them; the first is the runway start with the winch for gliders
		GameObject spots = Obj("SpawnSpots", env);
		SimWinchLaunch winch = null;
		// Each row is x, z and heading in degrees; the fourth spot sits on the helipad at (150,
		// -150), facing 90.
		float[,] sp = { { 0, -450, 0 }, { 60, -400, 0 }, { 100, -400, 0 }, { 150, -150, 90 } };
		for (int i = 0; i < 4; i++)
		{
			// Spots float 2.1 above the ground on the Zone layer.
			GameObject s = Obj("SpawnSpot" + (i + 1), spots, sp[i, 0], 2.1f, sp[i, 1], "spawnSpot", Zone);
			s.transform.eulerAngles = new Vector3(0, sp[i, 2], 0);
			Box(s, 16, 8, 20, 2, true);
			SpawnSpotScript ss = Add<SpawnSpotScript>(s);
			// Only the first spot, the runway start, gets the winch, with a 600 cable.
			if (i == 0)
			{
				winch = Add<SimWinchLaunch>(Obj("Winch", s));
				winch.cableLength = 600;
				ss.winchLauncher = winch;
			}
		}

		// The reload zone and the Home waypoint share the apron position (90, -230).
		GameObject reload = Obj("ReloadZone", env, 90, 0, -230, null, Zone);
		Box(reload, 30, 20, 30, 10, true);
		Add<Reload>(reload);
		Obj("Home", env, 90, 0, -230, "wpHome");
		Obj("SeaLevel", env, 0, 0, 0, "SeaLevel");

		GameObject catcher = Obj("Catcher", env, 0, -1000, 0, null, Zone);
		// A ground-wide box 1000 below sea level; its collider is built disabled.
		Box(catcher, 100000, 20, 100000, 0, true).enabled = false;
		Add<CatcherCollider>(catcher);

		GameObject thermals = Obj("Thermals", env);
		GameObject[] clouds = { Load("MainPrefabs/Clouds/Cloud1"), Load("MainPrefabs/Clouds/Cloud2"), Load("MainPrefabs/Clouds/Cloud3") };
		for (int i = 0; i < 2; i++)
		{
			// The first thermal stands at (800, 300, 600), the second at (-900, 300, 1200).
			GameObject th = Obj("Thermal" + (i + 1), thermals, i == 0 ? 800 : -900, 300, i == 0 ? 600 : 1200, null, Thermal);
			// The unit shape and unit box below are scaled up to a 150 by 600 by 150 column.
			th.transform.localScale = new Vector3(150, 600, 150);
			Shape(th, 1, 1, 1);
			Box(th, 1, 1, 1, 0, true);
			SimThermal st = Add<SimThermal>(th);
			st.cloudPrefabs = clouds;
			st.upDraftSpeed = 2;
		}

		GameObject turnPoints = Obj("TurnPoints", env);
		TurnPointManager tpm = Add<TurnPointManager>(turnPoints);
		// The race starts from the first spawn spot, the runway start.
		tpm.startPoint = spots.transform.GetChild(0);
		tpm.TurnPoints = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Turn points stand at x -1000, 0 and 1000, 100 up, all at z 1500.
			GameObject tp = tpm.TurnPoints[i] = Obj("TurnPoint" + (i + 1), turnPoints, 1000 * (i - 1), 100, 1500, null, Zone);
			Box(tp, 200, 400, 20, 0, true);
			Add<TurnPoint>(tp);
		}
		Obj("CompetitionManager", null, 0, 0, 0, "CompetitionManager");

		GameObject demo = Obj("ExplosionDemo", env, 0, 2, 0);
		Add<demoGUI>(demo).explosions = new[] { Load("MainPrefabs/Effects/Explosion"), Load("MainPrefabs/Effects/ExplosionSmall"), Load("MainPrefabs/Effects/NapalmFire") };

		GameObject ambience = Obj("Ambience", env);
		Audio(ambience, true);
		Add<AudioWillPause>(ambience);

		GameObject sun = Obj("Sun", null, 0, 1000, 0);
		sun.transform.eulerAngles = new Vector3(50, 30, 0);
		Light light = Add<Light>(sun);
		light.type = LightType.Directional;
		LensFlare flare = Add<LensFlare>(sun);
		Add<FlareRenderOnFog>(sun).lensFlare = flare;

		// Layer 4 is Unity's built-in Water layer.
		GameObject water = Obj("Water", null, 0, -1, 0, null, 4);
		WaterFollowPlayer wf = Add<WaterFollowPlayer>(water);
		wf.fixedAltitude = -1;
		Add<PlanarReflection>(water);
		Add<WaterBase>(water);
		for (int i = 0; i < 4; i++)
		{
			// Four 10000-unit tiles centred at plus or minus 5000 cover 20000 by 20000 around the
			// origin: i 0 at (-5000, -5000), 1 at (5000, -5000), 2 at (-5000, 5000), 3 at (5000,
			// 5000).
			GameObject tile = Obj("WaterTile" + i, water, i % 2 == 0 ? -5000 : 5000, 0, i < 2 ? -5000 : 5000);
			Shape(tile, 10000, 0.1f, 10000);
			Add<WaterTile>(tile);
		}

		// ---------- flight cameras: each follows its mount in the player's aircraft; one at a time is on ----------
		GameObject cams = Obj("Cameras", null, 0, 0, 0, "CamManager");
		CameraManager cm = Add<CameraManager>(cams);

		// ---------- the touch UI, far above the world: one camera moves between the panels ----------
		GameObject ui = Obj("UI", null, 0, 10000, 0, null, UI);
		GameObject uiCamGo = Obj("UICamera", ui, 0, 0, -10, "UICamera");
		// Depth 10, with the HUD camera at 11, so both draw after the flight cameras.
		Camera uiCam = UICam(uiCamGo, 10);
		CameraMover mover = Add<CameraMover>(uiCamGo);
		mover.positions = new Transform[5];
		// Positions at x 0, 20, 40, 60 and 80 line up with the five panels below, so position
		// index i shows panel i.
		for (int i = 0; i < 5; i++) mover.positions[i] = Obj("CamPos" + i, ui, 20 * i, 0, 0).transform;
		// the second camera the touches try: the HUD corner with the radio
		GameObject hudCamGo = Obj("HUDCamera", ui, 0, -100, -10);
		TouchInput touch = Add<TouchInput>(ui);
		touch.firstCamera = uiCam;
		// The HUD camera sits 100 below the UI camera, so with orthographic size 5 it sees y -105
		// to -95, where the radio button at -104.3 lies.
		touch.secondCamera = UICam(hudCamGo, 11);
		touch.RayLen = 30;
		GameObject radio = Button("tapRadio", ui, 6.5f, -104.3f, 1, 0.8f, null).gameObject;
		Audio(radio);
		Add<PlayOnTap>(radio);

		// 0: start panel (take-off clearance, collider counter, tap to start)
		GameObject start = Obj("GameStartPanel", ui, 0, 0, 0);
		GameStartPanelScript gs = Add<GameStartPanelScript>(start);
		Text("txtStart", start, 0, 3.5f, "Tap to start the mission");
		TextMesh counter = Text("txtCounter", start, 0, 2.5f, "0%");
		// The percent counter is marked by this tag.
		counter.gameObject.tag = "CounterText";
		Button("tapStart", start, 0, -1, 6, 2, start);
		GameObject clearance = Obj("TakeoffClearance", start, 0, 0, 0);
		Text("txtClearance", clearance, 0, 1.5f, "Waiting for take-off clearance");
		gm.takeoffClearanceCounter = Text("txtClearanceCounter", clearance, 0, 0.5f, "");
		Button("tapCenter", clearance, 0, -3.2f, 3, 1, env);
		// The clearance panel is hidden until the game manager shows it.
		clearance.SetActive(false);
		gm.takeoffClearanceUI = clearance;

		// 1: in flight: sticks, pads and buttons (WeaponsManager, SimLandingGear and the autopilots take their buttons over)
		GameObject fly = Obj("InFlightPanel", ui, 20, 0, 0);
		InFlightPanelScript ip = Add<InFlightPanelScript>(fly);
		gm.UIInFlightPanel = fly;
		TouchReceiver throttle = Button("Throttle", fly, -6.5f, -3.5f, 1, 1, null, "uiControlThrottle");
		throttle.allowDrag = true;
		// The throttle moves only up and down, from 0 to 2.
		throttle.DragXAxisAllow = false;
		throttle.travelLimitMin = new Vector2(-1, 0);
		throttle.travelLimitMax = new Vector2(1, 2);
		TouchReceiver rudder = Button("Rudder", fly, 0, -4, 1.5f, 1, null, "uiControlRudder");
		rudder.allowDrag = true;
		rudder.DragYAxisAllow = false;
		// The rudder moves only sideways, within plus or minus 1, and springs back to centre.
		rudder.autoCenter = true;
		rudder.travelLimitMin = new Vector2(-1, -1);
		rudder.travelLimitMax = new Vector2(1, 1);
		// A 2 by 2 drag pad whose events go to the cameras; its travel is plus or minus 1.5 each
		// way.
		TouchReceiver pad = Button("tapZoomPan", fly, 5, 1.5f, 2, 2, cams, "uiZoomPanPad");
		pad.allowDrag = true;
		pad.autoCenter = true;
		pad.travelLimitMin = new Vector2(-1.5f, -1.5f);
		pad.travelLimitMax = new Vector2(1.5f, 1.5f);
		TouchReceiverZoomPanExtension zoomPan = Add<TouchReceiverZoomPanExtension>(pad.gameObject);
		zoomPan.touchInput = touch;
		zoomPan.touchPanel = pad;
		TouchReceiver fire = Button("tapFire", fly, 5.5f, -1.8f, 1.5f, 1.2f, null, "uiControlFire");
		// The fire button also reports a held touch.
		fire.allowTapHold = true;
		fire.tapHoldTime = 10;
		Button("tapWeapon", fly, 3.5f, -1.8f, 1.5f, 1, null, "uiControlWeapon");
		Text("txtWeapon", fly, 3.5f, -2.8f).gameObject.tag = "uiDisplayWeapon";
		Text("txtHealth", fly, -5, 4.3f).gameObject.tag = "uiDisplayHealth";
		Button("tapGear", fly, -3.5f, -2, 1.2f, 1, null, "uiControlGear");
		Button("tapAuto", fly, -2, -2, 1.2f, 1, fly, "uiControlAuto");
		Button("tapView", fly, -6, 3, 1.2f, 1, cams);
		Button("tapPause", fly, 6.5f, 4.2f, 1, 0.8f, fly);
		ip.ReadyForTakeoff = Button("tapReadyForTakeoff", fly, 0, 2, 4, 1, fly).gameObject;
		ip.tapChat = Button("tapChat", fly, -6.5f, 0.5f, 1, 0.8f, null).gameObject;
		ip.RaceStart = Obj("RaceStart", fly, 0, 3, 0);
		ip.RaceStart.SetActive(false);
		ip.FlightEnvironmentObject = env;
		ip.cameraMover = mover;
		ip.winchLauncher = winch;
		ip.camManager = cm;
		ip.lowResFont = new Font("LowRes");
		ip.hiResFont = new Font("HiRes");

		// 2: pause (time stops: InFlightPanelScript's OnGUI offers Resume and End Game), 3: leaving, 4: mission failed
		GameObject pause = Obj("PausePanel", ui, 40, 0, 0);
		Text("txtPaused", pause, 0, 2, "PAUSED");
		gm.txtGamePauseNetworkTimeOut = Text("txtNetworkTimeOut", pause, 0, 1, "");
		Button("tapResume", pause, 0, -2, 3, 1, pause);
		Text("txtLoading", Obj("EndPanel", ui, 60, 0, 0), 0, 0, "Loading...");
		GameObject failed = Obj("MissionFailedPanel", ui, 80, 0, 0);
		Text("txtFailed", failed, 0, 2, "Mission failed");
		Button("tapRestartGame", failed, -2.5f, -1, 3, 1, failed);
		Button("tapEndGame", failed, 2.5f, -1, 3, 1, failed);
		// A second object named tapEndGame, on the in-flight panel; it still sends its events to
		// the failed panel. Commands.Find then picks whichever one is on screen.
		Button("tapEndGame", fly, 0, 3.5f, 3, 1, failed, "uiControlInflightEndGame");
		// The pause and failed panels get the same wiring.
		foreach (GameObject panel in new[] { pause, failed })
		{
			PausePanelScript pp = Add<PausePanelScript>(panel);
			pp.FlightEnvironmentObject = env;
			pp.cameraManager = cm;
			pp.cameraMover = mover;
		}
		gs.FlightEnvironmentObject = env;
		gs.cameraManager = cm;
		gs.cameraMover = mover;
		gs.naviText = navi;
		gm.cameraMover = mover;

		// The order is what the camera manager switches through; only the cockpit camera starts
		// on.
		cm.cameraControllers = new[]
		{
			FlightCam("cameraCockpit", cams, zoomPan, true, "1"),
			FlightCam("cameraOrbit", cams, zoomPan, false, "2"),
			FlightCam("cameraAim", cams, zoomPan, false, "3"),
			FlightCam("cameraChase", cams, zoomPan, false, null),
		};
		// The floating origin goes on the cockpit camera with a 5000 threshold.
		Add<FloatingOrigin>(cm.cameraControllers[0].gameObject).threshold = 5000;
	}

	/// <summary>
	/// A missing resource gives null; a resource that is not a GameObject throws on the cast.
	/// </summary>
	static GameObject Load(string path) { return (GameObject)Resources.Load(path); }

	// An airbase part on the default layer (where a crash breaks the aircraft; SimDamagablePart ignores the
	// terrain's layer): a blank box standing on the ground, or (-1) paving with its top at ground level.
	// Its collider comes from AutoAddMeshCollider.
	static void Part(GameObject airbase, string name, float x, float z, float sx, float sy, float sz, int sign = 1)
	{
		GameObject go = Obj(name, airbase, x, 0, z, null, 0);
		// The shape is raised by sign times half its height: a 10-high hangar sits 5 up, from 0 to
		// 10, and a 1-high runway sits 0.5 down.
		Shape(go, sx, sy, sz, sign * sy / 2);
	}

	static Camera UICam(GameObject go, float depth)
	{
		Camera c = Add<Camera>(go);
		c.orthographic = true;
		// Size 5 is half the view's height, so each UI camera sees 10 units top to bottom.
		c.orthographicSize = 5;
		c.nearClipPlane = 0.3f;
		c.farClipPlane = 50;
		c.depth = depth;
		// Clearing only depth and drawing only the UI layer lays the panels over the flight view.
		c.clearFlags = CameraClearFlags.Depth;
		c.cullingMask = 1 << UI;
		return c;
	}

	// A touch button: a collider the UI camera's ray hits, and its TouchReceiver (taps only unless set otherwise).
	static TouchReceiver Button(string name, GameObject parent, float x, float y, float w, float h, GameObject target, string tag = null)
	{
		GameObject go = Obj(name, parent, x, y, 0, tag);
		// A thin box, 0.5 deep, that the touch ray can hit.
		Box(go, w, h, 0.5f);
		TouchReceiver tr = Add<TouchReceiver>(go);
		tr.allowTap = true;
		tr.allowDrag = false;
		tr.touchEventTarget = target;
		return tr;
	}

	static CameraController FlightCam(string name, GameObject cams, TouchReceiverZoomPanExtension zoomPan, bool on, string mount)
	{
		// All flight cameras start at (0, 60, -700), tagged MainCamera.
		GameObject go = Obj(name, cams, 0, 60, -700, "MainCamera");
		go.transform.eulerAngles = new Vector3(5, 0, 0);
		Camera c = Add<Camera>(go);
		c.nearClipPlane = 0.1f;
		c.farClipPlane = 20000;
		// Every layer except the UI.
		c.cullingMask = ~(1 << UI);
		c.enabled = on;
		// Only the enabled camera's audio listener is on, so one listener is active at a time.
		Add<AudioListener>(go).enabled = on;
		CameraController cc = Add<CameraController>(go);
		if (mount != null)
		{
			CameraMountScript ms = Add<CameraMountScript>(go);
			// Mount "1" gives the tags CamMount1 and CamPivot1, the points this camera follows in
			// the aircraft.
			ms.mountPointTag = "CamMount" + mount;
			ms.pivotPointTag = "CamPivot" + mount;
			CameraZoomController zc = Add<CameraZoomController>(go);
			zc.touchReceiverExt = zoomPan;
			zc.childCamera = c;
		}
		else
		{
			SmoothFollowCS sf = Add<SmoothFollowCS>(go);
			// A camera without a mount chases the object tagged as the player, 20 behind and 6
			// above.
			sf.targetTag = Utils.tagPlayer;
			sf.distance = 20;
			sf.height = 6;
		}
		return cc;
	}
}
