// Example host (Unity's part): the Mission1..Mission8 prefabs that MissionLoader loads, built in code
// and wired as the inspector would; blank art. Missions lie on flat ground (y = 0) around the origin.
using System.Collections.Generic;
using UnityEngine;
using Mode = WayPoint.WaypointMode;

public static class MissionPrefabs
{
	// Layers as AircraftPrefabs has them: 8 ground, 13 the player's aircraft (its body and aim spot, what
	// enemy gunners aim at), 10 the helicopter's cabin (SimTransportable), 14 IgnoreAll for trigger zones
	// (projectiles pass them). NVA units and their aim spots are on 22, which the player's gunners and HUD
	// look at (AircraftPrefabs.TargetMask); friendly AI aircraft, soldiers and civilians on 21, which no
	// gunner does (every AI_Waypoint names its user, so AI_Waypoint's user layer 13 is not needed).
	const int Terrain = 1 << AircraftPrefabs.Ground, LZone = AircraftPrefabs.Zone,
		LTarget = 22, LFriend = (int)GameLayers.IgnoreSam, PlayerMask = 1 << AircraftPrefabs.Aircraft, TransportMask = 1 << AircraftPrefabs.Cabin;
	const float USA = 1, NVA = 2;

	static GameObject root, bullet, explosion, ruinVehicle, ruinBuilding, ruinAircraft;
	static List<WayPoint> wps = new List<WayPoint>();

	public static void Register()
	{
		bullet = Resources.Load("MainPrefabs/Weapons/Bullet") as GameObject;
		explosion = Resources.Load("MainPrefabs/Effects/Explosion") as GameObject;
		ruinVehicle = Resources.Load("MainPrefabs/Ruins/ruin_vehicle") as GameObject;
		ruinBuilding = Resources.Load("MainPrefabs/Ruins/ruin_building") as GameObject;
		ruinAircraft = Resources.Load("MainPrefabs/Ruins/ruin_aircraft") as GameObject;
		Mission1(); Mission2(); Mission3(); Mission4(); Mission5(); Mission6(); Mission7(); Mission8();
	}

	// ---- shared shapes ----

	static T Root<T>(int n) where T : Component
	{
		root = Kit.Prefab("MainPrefabs/Missions/Mission" + n);
		wps.Clear();
		root.AddComponent<MissionManager>();
		return root.AddComponent<T>();
	}

	// Home: the airbase's apron and helipad for helicopters, the runway for planes (MainScene). Completing
	// it cuts the engine (MissionManager), so the helicopters' zone is 2 m tall: their aim spot, a 2 m
	// sphere at the cabin's middle 1.7 m above the skids, dips into it in the last metres of a landing,
	// not over the base at a hover. A plane glides on with its engine cut.
	static void Home(bool plane)
	{
		if (plane) WP("WP_Base", Mode.Reach, 0, -100, 400, 200);
		else WP("WP_Base", Mode.Reach, 90, -230, 200, 2);
	}

	static void Done() { root.GetComponent<MissionManager>().wayPoints = wps.ToArray(); }

	static BoxCollider Box(GameObject go, float w, float h, float d, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		b.isTrigger = trigger;
		return b;
	}

	static SphereCollider Sphere(GameObject go, float r, bool trigger)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = r;
		s.isTrigger = trigger;
		return s;
	}

	// A trigger box standing on the ground (from y = 0 up to h).
	static GameObject Zone(string name, GameObject parent, float x, float z, float w, float h)
	{
		GameObject go = Kit.Obj(name, parent, x, 0, z);
		go.layer = LZone;
		Box(go, w, h, w, true).center = new Vector3(0, h / 2, 0);
		return go;
	}

	// The next waypoint; Reach waypoints are trigger zones the player's aim spot flies into.
	static GameObject WP(string name, Mode mode, float x, float z, float w = 120, float h = 200, params GameObject[] targets)
	{
		GameObject go = mode == Mode.Reach ? Zone(name, root, x, z, w, h) : Kit.Obj(name, root, x, 0, z);
		WayPoint wp = go.AddComponent<WayPoint>();
		wp.waypointMode = mode;
		wp.DestroyTargets = targets;
		wps.Add(wp);
		return go;
	}

	// An NVA ground unit: box hull, health, explosion, ruin, aim spot, snapped to the terrain; `report`
	// sends SimDamageDestroyed up to the mission when it is destroyed.
	static GameObject Target(string name, GameObject parent, float x, float z, float hp, float w = 4, float h = 3, bool report = false)
	{
		GameObject go = Kit.Obj(name, parent, x, 2, z);
		Box(go, w, h, w * 1.5f, false).center = new Vector3(0, h / 2, 0);
		Damagable(go, hp, report, NVA, h);
		go.AddComponent<SnapOnStart>().snapOnLayer = Terrain;
		return go;
	}

	// Health of a unit of the given side (NVA 2, USA 1, civilians 3). Moving units get no aim spot: a
	// tagged aim spot entering a Reach zone would complete it.
	static void Damagable(GameObject go, float hp, bool report, float side, float h, bool aimSpot = true)
	{
		go.layer = LTarget;
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		rb.useGravity = false;
		SimDamagablePart d = go.AddComponent<SimDamagablePart>();
		d.mySide = side;
		d.health_total = d.health = hp;
		d.autoDestroy = true;
		d.Explosion_prefab = explosion;
		d.sendDestroyMessageUpward = report;
		go.AddComponent<SimDamagePartBlowUp>().ruin_prefab = h > 3 ? ruinBuilding : h > 0 ? ruinVehicle : ruinAircraft;
		if (side != NVA) go.layer = LFriend;
		if (side != NVA || !aimSpot) return;
		GameObject aim = Kit.Obj("aimSpot", go, 0, h / 2, 0, Utils.tagAimSpotNVA);
		aim.layer = LTarget;
		Sphere(aim, 1, true);
	}

	// An AI gunner (its gun a machine gun) on a unit or an aircraft.
	static AIGunner Gunner(GameObject parent, float y, float side, int mask, float range = 500)
	{
		GameObject go = Kit.Obj("gunner", parent, 0, y, 0);
		GameObject gun = Kit.Obj("gun", go);
		SimMachineGun mg = gun.AddComponent<SimMachineGun>();
		mg.ownerGO = parent;
		mg.goBullet = bullet;
		mg.muzzleFlash = Kit.Obj("muzzleFlash", gun, 0, 0, 2);
		mg.mySide = side;
		Collider own = parent.GetComponent<Collider>();
		mg.collidersToIgnore = own != null ? new Collider[] { own } : new Collider[0];
		AIGunner g = go.AddComponent<AIGunner>();
		g.tGun = gun.transform;
		g.targetLayer = mask;
		g.range = range;
		g.minfireRate = 25;
		g.maxfireRate = 60;
		return g;
	}

	// An NVA gun position that shoots at the player.
	static GameObject Gun(string name, GameObject parent, float x, float z, float range = 500)
	{
		GameObject t = Target(name, parent, x, z, 60, 3, 2);
		Gunner(t, 3, NVA, PlayerMask, range);
		return t;
	}

	// A soldier figure: character motor, six-frame FastAnimation; an AI_Soldier boards transports.
	static GameObject Soldier(string name, GameObject parent, float x, float z, bool boards)
	{
		GameObject go = Kit.Obj(name, parent, x, 1, z);
		go.layer = LFriend;
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.radius = 0.4f;
		cc.height = 1.8f;
		cc.center = new Vector3(0, 0.9f, 0);
		SimpleCharacterMotor motor = go.AddComponent<SimpleCharacterMotor>();
		motor.charController = cc;
		GameObject mesh = Kit.Obj("mesh", go);
		FastAnimation fa = go.AddComponent<FastAnimation>();
		fa.stand = Kit.Obj("stand", mesh);
		fa.sit = Kit.Obj("sit", mesh);
		fa.runnings = new GameObject[6];
		for (int i = 0; i < 6; i++) fa.runnings[i] = Kit.Obj("run" + i, mesh);
		go.AddComponent<SnapOnTerrain>();
		if (boards)
		{
			AI_Soldier ai = go.AddComponent<AI_Soldier>();
			ai.fAnimation = fa;
			ai.controller = motor;
			ai.tCharMesh = mesh.transform;
			ai.transportLayer = TransportMask;
		}
		return go;
	}

	// A soldier standing by, played by an Animation clip at its own speed.
	static void Guard(string name, GameObject parent, float x, float z, float speed)
	{
		GameObject go = Kit.Obj(name, parent, x, 0, z);
		go.layer = LFriend;
		Animation an = go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip();
		clip.name = "idle";
		an.AddClip(clip, "idle");
		an.clip = clip;
		AnimationControl ac = go.AddComponent<AnimationControl>();
		ac.animation = an;
		ac.clip = clip;
		ac.speed = speed;
	}

	// An AI aircraft flown by AI_FixedWing_Aircraft through a character controller.
	static AI_FixedWing_Aircraft Plane(string name, GameObject parent, float x, float y, float z, float hdg, float speed, bool heli)
	{
		GameObject go = Kit.Obj(name, parent, x, y, z, "AI");
		go.layer = LFriend;
		go.transform.eulerAngles = new Vector3(0, hdg, 0);
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.radius = 2;
		cc.height = 2;
		AI_FixedWing_Aircraft a = go.AddComponent<AI_FixedWing_Aircraft>();
		a.charController = cc;
		a.terrainLayer = Terrain;
		a.heliMode = heli;
		a.tRenderer = Kit.Obj("body", go).transform;
		a.followThis_GO_Tag = null;
		a.targetFwdSpeed = a.targetTrackingSpd = speed;
		a.maxFwdSpeed = speed * 1.5f;
		a.minSpeed = speed * 0.6f;
		a.rotateSpeed = speed * 0.3f;
		a.moveDirection = new Vector3(0, 0, speed);
		a.targetHDG = hdg;
		a.targetASL = y;
		a.altitudeError = 15;
		a.minAGL = 40;
		a.minTargetDistance = 40;
		a.maxPitchAngle = 20;
		a.maxBankAngle = 50;
		a.pitchAngularVFactor = 0.2f;
		a.bankAngularVFactor = 1;
		a.turnRateFactor = 0.008f;
		return a;
	}

	// One AI_Waypoint for the aircraft user, a trigger sphere on the zone layer.
	static AI_Waypoint AIWP(string name, GameObject parent, Vector3 local, GameObject user, GameObject notify = null, float r = 50)
	{
		GameObject go = Kit.Obj(name, parent, local.x, local.y, local.z);
		go.layer = LZone;
		Sphere(go, r, true);
		AI_Waypoint w = go.AddComponent<AI_Waypoint>();
		w.UseForThisObjectOnly = user;
		w.notifyThisGO = notify;
		return w;
	}

	// A route: the root point at p[0] leads into a loop through the others (offsets from p[0]);
	// the loop's first point notifies `notify`.
	static GameObject Route(string name, GameObject parent, GameObject user, GameObject notify, params Vector3[] p)
	{
		GameObject go = Kit.Obj(name, parent, p[0].x, p[0].y, p[0].z);
		go.layer = LZone;
		Sphere(go, 50, true);
		AI_Waypoint first = go.AddComponent<AI_Waypoint>();
		first.UseForThisObjectOnly = user;
		AI_Waypoint prev = first, loop = null;
		for (int i = 1; i < p.Length; i++)
		{
			AI_Waypoint w = AIWP(name + "_" + i, go, p[i] - p[0], user, i == 1 ? notify : null);
			prev.nextWP = w.transform;
			prev = w;
			if (loop == null) loop = w;
		}
		prev.nextWP = loop.transform;
		return go;
	}

	// A spotter's route group: it circles the area; on its first lap a smoke marks the targets.
	static Transform SpotGroup(string name, AI_FixedWing_Aircraft spotter, float x, float z, float y, float r)
	{
		GameObject marker = Kit.Obj(name + "_Marker", root, x, 0, z);
		GameObject smoke = Kit.Obj("Smoke", marker, 0, 1, 0, "USASmoke");
		smoke.layer = LZone;
		Sphere(smoke, 5, true);
		marker.AddComponent<EnableWhenAI_WP_reached>().goToEnable = smoke;
		GameObject g = Route(name, root, spotter.gameObject, marker, new Vector3(x, y, z - r * 2),
			new Vector3(x, y, z - r), new Vector3(x + r, y, z), new Vector3(x, y, z + r), new Vector3(x - r, y, z));
		marker.transform.parent = g.transform;
		return g.transform;
	}

	// Bombs hung on an AI aircraft (a kinematic body) by fixed joints; its Fire message drops them and
	// fires the cannon (which also takes the Fire of later runs, when the bombs are gone).
	static void Bombs(GameObject plane, int n)
	{
		GameObject cannon = Kit.Obj("Cannon", plane, 0, 0, 3);
		SimMachineGun mg = cannon.AddComponent<SimMachineGun>();
		mg.ownerGO = plane;
		mg.goBullet = bullet;
		mg.muzzleFlash = Kit.Obj("muzzleFlash", cannon, 0, 0, 1);
		mg.mySide = USA;
		mg.collidersToIgnore = new Collider[] { plane.GetComponent<Collider>() };
		Rigidbody body = plane.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		for (int i = 0; i < n; i++)
		{
			GameObject b = Kit.Obj("bomb" + i, plane, i % 2 == 0 ? -1.5f : 1.5f, -1, 0);
			b.layer = (int)GameLayers.MunitionColliders;
			b.AddComponent<Rigidbody>().mass = 100;
			Sphere(b, 0.5f, true);
			SimBomb sb = b.AddComponent<SimBomb>();
			sb.Explosion_prefab = explosion;
			sb.mySide = USA;
			b.AddComponent<FixedJoint>().connectedBody = body;
		}
	}

	// A bombing run group: initial point then blast point over the target (the pilot moves it there).
	// The bombs go 1.25 s after the blast point is reached, about 75 m on, and fall straight down
	// (the kinematic carrier gives them no speed), so the point sits short of the target.
	static GameObject BombRun(GameObject plane, out Transform ip, out AI_Waypoint blast)
	{
		GameObject g = Kit.Obj("BombingWP", plane);
		blast = AIWP("BlastPoint", g, new Vector3(0, 80, -25), plane, plane, 40);
		AI_Waypoint i = AIWP("InitialPoint", g, new Vector3(0, 150, -1500), plane, null, 150);
		i.nextWP = blast.transform;
		ip = i.transform;
		return g;
	}

	// A boat that cruises in circles (character motor and AutoRotate); hostile ones carry a gunner.
	static GameObject Boat(GameObject go, float side, float speed)
	{
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.radius = 2;
		cc.height = 2;
		cc.center = new Vector3(0, 1, 0);
		Damagable(go, 40, false, side, 2, false);
		SimpleCharacterMotor m = go.AddComponent<SimpleCharacterMotor>();
		m.charController = cc;
		m.moveDirection = new Vector3(0, 0, speed);
		go.AddComponent<AutoRotate>().rotateSpeed = 0.002f;
		if (side == NVA) Gunner(go, 2.5f, NVA, PlayerMask, 400);
		return go;
	}

	// ---- the missions ----

	// Troop lift: the soldiers board the player's helicopter at the pickup (full), get off at the
	// landing zone's DeployZone (empty); then home. An escort gunship follows the player, VC gunners
	// wake up near the LZ (AI_Group_Manager), a transport plane crosses as traffic.
	static void Mission1()
	{
		Root<Mission1>(1);
		WP("WP_Pickup", Mode.TransportableFulled, -300, 300);
		for (int i = 0; i < 6; i++) Soldier("Grunt" + i, root, -318 + 6 * i, 320, true);
		WP("WP_LZ", Mode.TransportableEmptied, 400, 900);
		Zone("DeployZone", root, 400, 900, 60, 40);
		Home(false);

		GameObject vc = Kit.Obj("VC_Group", root, 400, 0, 900);
		vc.layer = LZone;
		Box(vc, 800, 400, 800, true);
		vc.AddComponent<AI_Group_Manager>();
		Gun("VC_Gun1", vc, 120, 80);
		Gun("VC_Gun2", vc, -100, 140);

		AI_FixedWing_Aircraft escort = Plane("UH-1B_Escort", root, 30, 40, -420, 0, 20, true);
		escort.followThis_GO_Tag = Utils.tagPlayer;
		escort.targetTrackingSpd = 15;
		escort.minSpeed = 12;
		escort.rotateSpeed = 5;
		Gunner(escort.gameObject, -1, USA, 1 << LTarget);

		GameObject traffic = Kit.Obj("Traffic_C123", root, -1500, 150, 300, "AI");
		traffic.layer = LFriend;
		traffic.transform.eulerAngles = new Vector3(0, 90, 0);
		Rigidbody rb = traffic.AddComponent<Rigidbody>();
		rb.mass = 1000;
		rb.useGravity = false;
		rb.drag = 0.2f;
		rb.angularDrag = 5;
		Box(traffic, 20, 4, 16, false);
		SimAircraft sa = traffic.AddComponent<SimAircraft>();
		sa.myRigid = rb;
		sa.transformCG = Kit.Obj("CG", traffic).transform;
		sa.terrainLayer = Terrain;
		sa.bodyDragCo = 0.2f;
		SimAircraft_AI sai = traffic.AddComponent<SimAircraft_AI>();
		sai.aircraft = sa;
		sai.minAGL = 150;
		sai.maxPitchAngle = 10;
		sai.maxPitchTorque = sai.maxRollTorque = 2000;
		SimEngineForAI eng = traffic.AddComponent<SimEngineForAI>();
		eng.maxThrust = 10000;
		eng.throttleControl = 1;
		Done();
	}

	// Sling loads: the cargo (HoistAttacher, an attractor pulling the hook to it) is hooked at the
	// pickup and released at the DropOffZone: attach and release complete waypoints through
	// Mission2's HoistAttached/HoistReleased. Two rounds, then home.
	static void Mission2()
	{
		Root<Mission2>(2);
		Cargo("Howitzer", -300, 200, 300);
		Cargo("Truck", -270, 200, 300);
		for (int round = 0; round < 2; round++)
		{
			WP("WP_Pickup" + round, Mode.Reach, -285, 200, 160);
			WP("WP_Hook" + round, Mode.DoNothing, -285, 200);
			WP("WP_Drop" + round, Mode.Reach, 600, 700, 200);
			WP("WP_Release" + round, Mode.DoNothing, 600, 700);
		}
		Zone("DropOffZone", root, 600, 700, 40, 30);
		Home(false);
		GameObject firebase = Kit.Obj("Firebase", root, 600, 0, 760);
		Guard("Gunner1", firebase, 0, 0, 0.5f);
		Guard("Gunner2", firebase, 6, 0, 1f);
		Done();
	}

	// Cargo resting on the ground, hooked by the tag "Hoist", with its hook attractor beside it.
	static GameObject Cargo(string name, float x, float z, float mass)
	{
		GameObject go = Kit.Obj(name, root, x, 1, z);
		go.AddComponent<Rigidbody>().mass = mass;
		Box(go, 3, 2, 5, false);
		HoistAttacher h = go.AddComponent<HoistAttacher>();
		h.goCargo = go;
		h.lineRenderer = go.AddComponent<LineRenderer>();
		h.slingLength = 8;
		go.AddComponent<SnapOnTerrain>().offset = new Vector3(0, -1, 0);
		GameObject at = Kit.Obj(name + "_Attractor", root, x, 6, z);
		at.layer = LZone;
		HoistAttractor a = at.AddComponent<HoistAttractor>();
		a.collider = Sphere(at, 10, true);
		a.tTarget = go.transform;
		a.force = 300;
		return go;
	}

	// The downed Huey: one sling load to the firebase under VC fire near the crash site.
	static void Mission3()
	{
		Root<Mission3>(3);
		Cargo("Downed_Huey", 300, 800, 400);
		WP("WP_Pickup", Mode.Reach, 300, 800, 160);
		WP("WP_Hook", Mode.DoNothing, 300, 800);
		WP("WP_Drop", Mode.Reach, -200, 300, 200);
		WP("WP_Release", Mode.DoNothing, -200, 300);
		Zone("DropOffZone", root, -200, 300, 40, 30);
		Home(false);
		GameObject vc = Kit.Obj("VC_Near_Crash", root, 300, 0, 800);
		vc.AddComponent<PlayerDistanceGroupManager>().minDistance = 800;
		Gun("VC_Gun1", vc, 150, 100);
		Gun("VC_Gun2", vc, -120, 160);
		Done();
	}

	// River patrol: hostile boats to sink, then the captured village; the second gunship joins at
	// waypoint 2 and VC boats keep coming from the village (AI_Boss) while it is the target.
	static void Mission4()
	{
		Mission4 m = Root<Mission4>(4);
		WP("WP_UpRiver", Mode.Reach, -300, 600, 160);
		GameObject b1 = Target("VC_Boat1", root, -310, 950, 40, 3, 2);
		GameObject b2 = Target("VC_Boat2", root, -285, 1000, 40, 3, 2);
		GameObject b3 = Target("VC_Boat3", root, -300, 1060, 40, 3, 2);
		Gunner(b2, 2.5f, NVA, PlayerMask, 400);
		WP("WP_Boats", Mode.Destroy, -300, 1000, 0, 0, b1, b2, b3);
		WP("WP_Approach", Mode.Reach, 600, 1000, 200);
		GameObject village = Kit.Obj("Village", root, 900, 0, 1200);
		GameObject h1 = Target("Hut1", village, 0, 0, 80, 6, 4);
		GameObject h2 = Target("Hut2", village, 20, 15, 80, 6, 4);
		GameObject g1 = Gun("VC_Gun1", village, -20, 20);
		GameObject g2 = Gun("VC_Gun2", village, 10, -25);
		GameObject wpVillage = WP("WP_Village", Mode.Destroy, 900, 1200, 0, 0, h1, h2, g1, g2);
		Home(false);

		GameObject boat = Boat(StandIn.MakePrefab("VC_Sampan"), NVA, 4);
		AI_Boss boss = Kit.Obj("VC_Boats", wpVillage, 150, 0, 0).AddComponent<AI_Boss>();
		boss.AI_prefabs = new GameObject[] { boat };
		boss.maxNumberOfInstances = 2;
		boss.totalNumberOfInstances = 8;
		boss.randomSpawnRadius = 40;
		boss.maxPlayerDistance = 1500;
		boss.spawnSpots = new Transform[] { Kit.Obj("Spot1", boss.gameObject, 0, 1, -100).transform,
			Kit.Obj("Spot2", boss.gameObject, 0, 1, 100).transform };

		GameObject civ = Boat(Kit.Obj("Civilian_Boat", root, -260, 1, 400), 3, 3);
		GameObject crew = Soldier("Boatman", root, -260, 400, false);
		AutoChild ac = crew.AddComponent<AutoChild>();
		ac.targetParent = civ.transform;
		ac.delay = 1;

		AI_FixedWing_Aircraft gs = Plane("Second_Gunship", root, -400, 60, 900, 90, 20, true);
		gs.followThis_GO_Tag = Utils.tagPlayer;
		gs.targetTrackingSpd = 15;
		gs.minSpeed = 12;
		gs.rotateSpeed = 5;
		Gunner(gs.gameObject, -1, USA, 1 << LTarget);
		m.secondGunship = gs.gameObject;
		Done();
	}

	// Bridges: clear the VC off the first bridge, then off the second (they show up when the player
	// flies into its area), then home. ARVN soldiers hold the bridge ends.
	static void Mission5()
	{
		Root<Mission5>(5);
		GameObject br1 = Kit.Obj("Saigon_Bridge", root, 0, 0, 700);
		GameObject bridge = Kit.Obj("Bridge1", br1, 0, 0.5f, 0);
		bridge.layer = AircraftPrefabs.Ground;
		Box(bridge, 10, 1, 120, false);
		GameObject[] t1 = { Gun("VC_Gun1", br1, -10, 20), Gun("VC_Gun2", br1, 10, -20), Target("VC_Truck1", br1, 0, 40, 60) };
		Guard("ARVN1", br1, 0, -80, 1);
		WP("WP_Bridge1", Mode.Destroy, 0, 700, 0, 0, t1);
		GameObject br2 = Kit.Obj("Second_Bridge", root, 700, 0, 900);
		br2.layer = LZone;
		Box(br2, 800, 400, 800, true);
		br2.AddComponent<AI_Group_Manager>();
		GameObject[] t2 = { Gun("VC_Gun3", br2, -10, 20), Gun("VC_Gun4", br2, 10, -20), Target("VC_Truck2", br2, 30, 0, 60) };
		WP("WP_Bridge2", Mode.Destroy, 700, 900, 0, 0, t2);
		Guard("ARVN2", root, 700, 800, 1);
		Home(false);
		Done();
	}

	// Bunkers: reach the target area (a scout helicopter circles it), then the bunkers are destroyed
	// by the player and two F-100s (AI_Bomber) that bomb the smoke on each bunker; then home. The
	// bunkers stand close, so one stick on any of them takes all three. The gun on the middle one
	// takes any collider its 500 m sphere touches, a helicopter's body or the aim spot it leads by,
	// so it stands some 520 m from the target area's near corners (+-150, 750).
	static void Mission6()
	{
		Root<Mission6>(6);
		WP("WP_TargetArea", Mode.Reach, 0, 900, 300);
		GameObject[] bunkers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			bunkers[i] = Target("Bunker" + i, root, -30 + 30 * i, 1250, 150, 6, 3);
			GameObject smoke = Kit.Obj("Smoke", bunkers[i], 0, 4, 0, "USASmoke");
			smoke.layer = LZone;
			Sphere(smoke, 5, true);
		}
		Gunner(bunkers[1], 4, NVA, PlayerMask);
		GameObject wp = Kit.Obj("Airforce", WP("WP_Bunkers", Mode.Destroy, 0, 1200, 0, 0, bunkers), 0, 0, -1200);
		for (int i = 0; i < 2; i++)
		{
			AI_FixedWing_Aircraft f = Plane("F-100D_" + i, wp, -800 + 200 * i, 250, -400 + 100 * i, 0, 60, false);
			Bombs(f.gameObject, 2);
			AI_Bomber b = f.gameObject.AddComponent<AI_Bomber>();
			b.AI_aircraft = f;
			b.targetLayer = 1 << LZone;
			Transform ip; AI_Waypoint blast;
			b.tBombingWP = BombRun(f.gameObject, out ip, out blast).transform;
			b.tBombInitialPoint = ip;
			GameObject route = Route("F100_Orbit" + i, wp, f.gameObject, null, new Vector3(-800, 250, 0),
				new Vector3(-700, 250, 700), new Vector3(0, 250, 1600), new Vector3(700, 250, 700), new Vector3(0, 250, -200));
			b.tWaypoint = route.transform;
			b.tResumeWaypoint = route.transform.GetChild(0);
			// after the blast point back to the initial point, so the run repeats while the target stands (the
			// resume point is in the route, which is off during the attack, so it could never be reached)
			blast.nextWP = ip;
			f.tTarget = route.transform;
		}
		AI_FixedWing_Aircraft scout = Plane("Scout_OH-6", root, 0, 80, 700, 0, 25, true);
		scout.tTarget = Route("Scout_Orbit", root, scout.gameObject, null, new Vector3(0, 80, 1000),
			new Vector3(250, 80, 1200), new Vector3(0, 80, 1450), new Vector3(-250, 80, 1200), new Vector3(0, 80, 950)).transform;
		Home(false);
		Done();
	}

	// Missions 7 and 8 (fixed wing): the O-1 spotter leads through three route groups; on its first
	// lap over a group a smoke marks the targets. Each destroyed target reports SimDamageDestroyed.
	static AI_FixedWing_Aircraft Spotter(out Transform g1, out Transform g2, out Transform g3)
	{
		AI_FixedWing_Aircraft bd = Plane("O-1_BirdDog", root, 0, 200, 300, 0, 35, false);
		g1 = SpotGroup("AI_WP_Group_1", bd, 0, 2000, 200, 350);
		g2 = SpotGroup("AI_WP_Group_2", bd, 1500, 2800, 200, 350);
		g3 = Route("AI_WP_Group_3", root, bd.gameObject, null, new Vector3(0, 200, 600),
			new Vector3(0, 200, 300), new Vector3(300, 200, 0), new Vector3(0, 200, -300), new Vector3(-300, 200, 0)).transform;
		bd.tTarget = g1;
		return bd;
	}

	static GameObject[] Convoy(string name, float x, float z, float hp, int n)
	{
		GameObject[] t = new GameObject[n];
		for (int i = 0; i < n; i++) t[i] = Target(name + i, root, x + 8 * i, z + 15 * i, hp, 3, 3, true);
		return t;
	}

	static void AAA(string name, float x, float z)
	{
		GameObject g = Kit.Obj(name, root, x, 0, z);
		g.AddComponent<PlayerDistanceGroupManager>().minDistance = 1500;
		Gun(name + "_Gun1", g, 60, 0, 800);
		Gun(name + "_Gun2", g, -60, 40, 800);
	}

	static void Mission7()
	{
		Mission7 m = Root<Mission7>(7);
		m.AI_BirdDog = Spotter(out m.AI_WP_Group_1, out m.AI_WP_Group_2, out m.AI_WP_Group_3);
		WP("WP_Area1", Mode.Reach, 0, 1500, 600, 500);
		WP("WP_Trucks1", Mode.Destroy, 0, 2000, 0, 0, Convoy("NVA_Truck", 0, 2000, 50, 3));
		WP("WP_Area2", Mode.Reach, 1500, 2400, 600, 500);
		WP("WP_Trucks2", Mode.Destroy, 1500, 2800, 0, 0, Convoy("NVA_Truck_B", 1500, 2800, 50, 4));
		AAA("AAA1", 100, 2100);
		AAA("AAA2", 1400, 2900);
		Home(true);
		Done();
	}

	// As mission 7 with tanks (rearm at the airbase's reload zone, MainScene); an A-1 wingman (AI_DiveBomberPilot) that
	// dive-bombs the smoke at the second group, and a MiG (AI_DogfightPilot) hunting the player there.
	static void Mission8()
	{
		Mission8 m = Root<Mission8>(8);
		m.AI_BirdDog = Spotter(out m.AI_WP_Group_1, out m.AI_WP_Group_2, out m.AI_WP_Group_3);
		WP("WP_Area1", Mode.Reach, 0, 1500, 600, 500);
		WP("WP_Tanks1", Mode.Destroy, 0, 2000, 0, 0, Convoy("NVA_Tank", 0, 2000, 200, 3));
		WP("WP_Area2", Mode.Reach, 1500, 2400, 600, 500);
		GameObject wp = Kit.Obj("Wingman", WP("WP_Tanks2", Mode.Destroy, 1500, 2800, 0, 0, Convoy("NVA_Tank_B", 1500, 2800, 200, 3)), -1500, 0, -2800);
		AAA("AAA1", 100, 2100);
		Home(true);

		AI_FixedWing_Aircraft a1 = Plane("A-1_Wingman", wp, 300, 250, 1800, 30, 50, false);
		Bombs(a1.gameObject, 2);
		AI_DiveBomberPilot dive = a1.gameObject.AddComponent<AI_DiveBomberPilot>();
		dive.AI_aircraft = a1;
		dive.targetLayer = 1 << LZone;
		Transform ip; AI_Waypoint blast;
		dive.tBombingWP = BombRun(a1.gameObject, out ip, out blast).transform;
		dive.tBombInitialPoint = ip;
		dive.wpBlastPoint = blast;
		a1.tTarget = Route("A1_Orbit", wp, a1.gameObject, null, new Vector3(1000, 250, 2300),
			new Vector3(1500, 250, 2300), new Vector3(2000, 250, 2800), new Vector3(1500, 250, 3300), new Vector3(1000, 250, 2800)).transform;

		GameObject migs = Kit.Obj("MiG_Area", root, 1500, 0, 2800);
		migs.AddComponent<PlayerDistanceGroupManager>().minDistance = 2500;
		AI_FixedWing_Aircraft mig = Plane("MiG-17", migs, 500, 300, 500, 225, 70, false);
		mig.gameObject.tag = "Untagged";
		Damagable(mig.gameObject, 40, false, NVA, 0, false);
		AI_DogfightPilot dp = mig.gameObject.AddComponent<AI_DogfightPilot>();
		dp.aircraft = mig;
		dp.targetLayer = PlayerMask;
		dp.targetTag = Utils.tagAimSpotUSA;
		Gunner(mig.gameObject, 0, NVA, PlayerMask, 600);
		Done();
	}
}
