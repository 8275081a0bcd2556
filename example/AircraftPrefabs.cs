// Example host: the flight prefabs the scripts load or reference (aircraft for play, select display, network and observer; ordnance, effects, ruins, terrain, clouds), built in code as Unity's prefab assets would be (no asset files here). Blank art.
using UnityEngine;

/// <summary>
/// Builds in code the prefab objects the flight scenes load or point to: effects, ordnance, ruins,
/// clouds, terrains with their texture resources, the room's wind object, and for every aircraft a
/// player prefab, an observer, a network prefab and a select-screen display, all with blank meshes,
/// materials, textures and clips. Register drives it, and its order matters: Effects and Munitions
/// fill the static prefab fields that the aircraft builders read. Heli and Plane each start from
/// Common, which returns a Parts bundle of the shared components. They then wire the engine,
/// airfoils, instruments, camera mounts and weapons to that bundle, and finish with Network and
/// Display. Small helpers such as Obj, Shape, Box and Audio attach and set one component each.
/// </summary>
public static class AircraftPrefabs
{
	// Layers: 8 ground (SnapOnTerrain, SimAircraft.terrainLayer), 12 thermals, 13 aircraft (SpawnSpotScript),
	// 10 the transport cabin (AI_Soldier.transportLayer), 11 landing gear, 14 zones and hooks, 15 debris, 20 ordnance, 5 the touch UI.
	public const int Ground = 8, Thermal = 12, Aircraft = 13, Cabin = (int)GameLayers.LogicAircraftColliders,
		Gear = (int)GameLayers.AircraftTerrain, Zone = (int)GameLayers.IgnoreAll, Debris = (int)GameLayers.DebrisProjectile,
		Ordnance = (int)GameLayers.MunitionColliders, UI = 5;
	// What the player's gunners and HUD look for: aircraft and layers 22 and up (not buildings, ground, zones, own gear, ordnance).
	public const int TargetMask = (1 << Aircraft) | ~((1 << 22) - 1);
	// The ground under an aircraft: the terrain and the airbase's paving (default layer).
	public const int GroundMask = (1 << Ground) | 1;
	public const string AircraftPath = "MainPrefabs/Aircrafts/", TerrainPath = "Terrains/";

	/// <summary>
	/// Shared prefab handles, null until Effects and Munitions run; Common, Gun, Pod, Drops and the
	/// damage scripts read them afterwards.
	/// </summary>
	static GameObject bullet, lightBullet, rocket, bomb, napalm, explosion, smallExplosion, napalmFire, flame, smoke;

	/// <summary>
	/// Builds every prefab once, in dependency order: effects before ordnance (the ordnance takes
	/// the explosions and the bullet splashes), and both before any aircraft (which take the
	/// explosion, flame, smoke, bullets and rockets).
	/// </summary>
	public static void Register()
	{
		Effects();
		Munitions();
		Clouds();
		// the locations the locations scene offers, and "" for a start with no stored location (offline missions)
		Terrain("");
		foreach (string loc in FrontScenes.Locations)
			if (Resources.Load(TerrainPath + loc) == null) Terrain(loc);
		Textures();
		// the room's wind, instantiated through Photon by the master's WindManagerNET (by its name)
		GameObject wind = Kit.Prefab("WindObject");
		Add<PhotonView>(wind);
		// Both components sit on the same object, and the NET component gets a direct reference to
		// the SimWind it drives.
		Add<WindObjectNET>(wind).simWind = Add<SimWind>(wind);
		// name, display, title, mass, gunship
		Heli("heli_H-19_player", "1.display_h-19_prefab", "H-19 Chickasaw", 3000, false, AircraftProfile.Availability.Free, false);
		Heli("heli_H-34_player", "2.display_h-34_prefab", "H-34 Choctaw", 3500, false, AircraftProfile.Availability.FaceBookLike, true);
		Heli("heli_UH-1D_player", "4.display_uh-1d_prefab", "UH-1D Huey Gunship", 4000, true, AircraftProfile.Availability.PutRating, true);
		// Plane picks the short name (A-1H or ASK21) from its powered flag, not from the prefab
		// name.
		Plane("plane_A-1H_player", "3.display_a-1h_prefab", "A-1H Skyraider", AircraftPath, 5000, true);
		// The glider's player prefab goes under a different folder from the other four; its
		// observer, network and display prefabs still use the fixed paths in Network and Display.
		Plane("glider_ASK21_player", "5.display_ask21_prefab", "ASK 21 Glider", "Prefabs/Aircrafts/", 600, false);
	}

	// ---------- building helpers (also used by MainScene) ----------

	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null, int layer = -1)
	{
		// The tag is passed through; the rotation, scale and layer are set here after the object
		// is made.
		GameObject go = Kit.Obj(name, parent, x, y, z, tag);
		// as a child made in the editor: no turn or scale of its own under a turned or scaled parent
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		// Layer -1 means inherit: the parent's layer, or 0 with no parent. Tiles under the
		// terrain's Tiles object therefore land on Ground (8), where GroundMask and the rocks'
		// snap mask find them.
		go.layer = layer >= 0 ? layer : parent != null ? parent.layer : 0;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static BoxCollider Box(GameObject go, float sx, float sy, float sz, float cy = 0, bool trigger = false)
	{
		// The box is centred on the object's x and z, and cy lifts it. A height of 0.6 with cy
		// -1.05 spans y -1.35 to -0.75.
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(sx, sy, sz);
		c.center = new Vector3(0, cy, 0);
		c.isTrigger = trigger;
		return c;
	}

	public static SphereCollider Sphere(GameObject go, float r, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = r;
		c.isTrigger = trigger;
		return c;
	}

	public static Material Mat(string name, Texture tex = null)
	{
		// Each call makes a new material, so objects that are given none never share one.
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		if (tex != null) m.mainTexture = tex;
		return m;
	}

	public static Texture2D Tex(string name)
	{
		Texture2D t = new Texture2D(1, 1);
		t.name = name;
		return t;
	}

	// A blank box shape: a mesh of that size (what a MeshCollider takes its bounds from) and a renderer.
	public static MeshRenderer Shape(GameObject go, float sx, float sy, float sz, float cy = 0, Material mat = null)
	{
		Mesh mesh = new Mesh();
		mesh.name = go.name;
		// Only the bounds are set and the mesh has no vertices. The bounds are centred at cy, so a
		// height of 40 with cy -20 puts the top at y 0.
		mesh.bounds = new Bounds(new Vector3(0, cy, 0), new Vector3(sx, sy, sz));
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		// Without a material, a fresh one is made and named after the object.
		r.sharedMaterial = mat ?? Mat(go.name);
		return r;
	}

	public static AudioSource Audio(GameObject go, bool loop = false)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = Clip(go.name);
		a.loop = loop;
		// A looping source plays on awake and a one-shot one does not; Effect turns playOnAwake
		// back on for its one-shot bursts.
		a.playOnAwake = loop;
		return a;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	public static AnimationClip AnimClip(Animation anim, string name, float length)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		// The clip is registered on the Animation under the same name, so scripts can play it by
		// that name.
		anim.AddClip(c, name);
		return c;
	}

	public static ParticleEmitter Particles(GameObject go)
	{
		ParticleEmitter p = go.AddComponent<ParticleEmitter>();
		return p;
	}

	/// <summary>
	/// Returns n values starting at 0 and rising by step: Table(18, 21) gives 0, 18, …, 360, and
	/// Table(3, 81) gives 0, 3, …, 240.
	/// </summary>
	static float[] Table(float step, int n)
	{
		float[] t = new float[n];
		for (int i = 0; i < n; i++) t[i] = i * step;
		return t;
	}

	// ---------- effects, ordnance, ruins ----------

	static GameObject Effect(string name, bool sound, bool light)
	{
		GameObject go = Kit.Prefab("MainPrefabs/Effects/" + name);
		// Every effect sits on the debris layer with a particle emitter.
		go.layer = Debris;
		Particles(go);
		// Audio leaves a one-shot source off on awake, so the effect's sound is switched on here
		// to play as it spawns.
		if (sound) Audio(go).playOnAwake = true;
		if (light) Add<Light>(go).range = 50;
		return go;
	}

	// a piece whose box lies off its pivot, where ExplosionOnStart pushes from: it flies out that way
	static GameObject Fragment(string name, Vector3 centre)
	{
		GameObject go = Kit.Prefab("MainPrefabs/Effects/" + name);
		go.layer = Debris;
		// Shape centres the bounds at the pivot, so they are moved to the offset centre; the
		// collider below gets the same centre.
		Shape(go, 0.5f, 0.5f, 0.5f).GetComponent<MeshFilter>().sharedMesh.bounds = new Bounds(centre, Vector3.one * 0.5f);
		Box(go, 0.5f, 0.5f, 0.5f).center = centre;
		// Each fragment gets a 20 kg rigidbody of its own.
		Add<Rigidbody>(go).mass = 20;
		Add<ExplosionOnStart>(go);
		return go;
	}

	public static GameObject Ruin(string name, float size)
	{
		GameObject go = Kit.Prefab("MainPrefabs/Ruins/" + name);
		go.layer = Debris;
		// Height is 0.3 × size with the centre at 0.15 × size, so the ruin's base sits at the
		// pivot. Size 12 gives a 3.6 m box from y 0 to 3.6.
		Shape(go, size, size * 0.3f, size, size * 0.15f);
		Box(go, size, size * 0.3f, size, size * 0.15f);
		// Mass grows with size: 2000 for the vehicle (4), 6000 for the building (12), 4000 for the
		// aircraft (8).
		Add<Rigidbody>(go).mass = 500 * size;
		// The smoke emitter sits on top of the ruin's box.
		Particles(Obj("Smoke", go, 0, size * 0.3f, 0));
		return go;
	}

	static void Effects()
	{
		GameObject frag1 = Fragment("Fragment1", new Vector3(0.3f, 0.3f, 0)), frag2 = Fragment("Fragment2", new Vector3(-0.3f, 0.3f, 0.2f));
		explosion = Effect("Explosion", true, true);
		// The large explosion lists frag1 twice and frag2 once; the small one below lists only
		// frag2.
		Add<FragmentScript>(explosion).CameraPivot_prefabs = new[] { frag1, frag2, frag1 };
		smallExplosion = Effect("ExplosionSmall", true, true);
		Add<FragmentScript>(smallExplosion).CameraPivot_prefabs = new[] { frag2 };
		napalmFire = Effect("NapalmFire", true, true);
		flame = Effect("Flame", true, false);
		smoke = Effect("SmokeTrail", false, false);
		// These splashes are not kept in fields; Bullet loads them back by path, so they must
		// exist before Munitions runs.
		Effect("BulletSplashTerrain", false, false);
		Effect("BulletSplashMetal", true, false);
		Effect("BulletSplashExplosive", true, true);
		Effect("RotorDust", false, false);
		// Ruin is public and returns its object, but the results here are not kept.
		Ruin("ruin_vehicle", 4);
		Ruin("ruin_building", 12);
		Ruin("ruin_aircraft", 8);
	}

	static void Munitions()
	{
		bullet = Bullet("Bullet", 7);
		lightBullet = Bullet("BulletLight", 3);

		rocket = Kit.Prefab("MainPrefabs/Weapons/Rocket");
		rocket.layer = Ordnance;
		Rigidbody rb = Add<Rigidbody>(rocket);
		rb.mass = 10;
		// Continuous collision detection keeps a fast rocket from stepping through thin colliders
		// between physics steps.
		rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
		// The rocket's collider is a trigger sphere, 0.5 m in radius, around a 1.5 m long body.
		Sphere(rocket, 0.5f, true);
		Shape(rocket, 0.1f, 0.1f, 1.5f);
		SimRocket sr = Add<SimRocket>(rocket);
		// The rocket's blast is the small explosion made in Effects, so Effects must already have
		// run.
		sr.ExplosionPrefab = smallExplosion;
		sr.isGuided = true;
		Add<TrailRenderer>(rocket).time = 1;

		// The arguments after the blast are damage, radius and mass: the bomb has 10000, 100, 250
		// and the napalm 500, 60, 150.
		bomb = Bomb("Bomb", explosion, 10000, 100, 250);
		napalm = Bomb("Napalm", napalmFire, 500, 60, 150);
	}

	// a machine-gun round (the door guns' lighter rifle round does less damage)
	static GameObject Bullet(string name, float damage)
	{
		GameObject go = Kit.Prefab("MainPrefabs/Weapons/" + name);
		go.layer = Ordnance;
		Rigidbody rb = Add<Rigidbody>(go);
		// A 0.1 kg body with continuous detection and a 0.3 m trigger sphere.
		rb.mass = 0.1f;
		rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
		Sphere(go, 0.3f, true);
		SimBullet sb = Add<SimBullet>(go);
		sb.isExplosive = false;
		sb.damage = damage;
		// The three splash prefabs were made in Effects; if Munitions ran first, these loads would
		// find nothing.
		sb.splashOnTerrain = (GameObject)Resources.Load("MainPrefabs/Effects/BulletSplashTerrain");
		sb.splashOnMetal = (GameObject)Resources.Load("MainPrefabs/Effects/BulletSplashMetal");
		sb.splashExplosive = (GameObject)Resources.Load("MainPrefabs/Effects/BulletSplashExplosive");
		Add<TrailRenderer>(go).time = 0.1f;
		return go;
	}

	static GameObject Bomb(string name, GameObject blast, float damage, float radius, float mass)
	{
		GameObject go = Kit.Prefab("MainPrefabs/Weapons/" + name);
		go.layer = Ordnance;
		Shape(go, 0.4f, 0.4f, 2);
		// The bomb's box is a trigger of the same size as its 0.4 × 0.4 × 2 shape.
		Box(go, 0.4f, 0.4f, 2, 0, true);
		Add<Rigidbody>(go).mass = mass;
		// Both joints are added with no connected body set here.
		Add<HingeJoint>(go);
		Add<FixedJoint>(go);
		SimBomb b = Add<SimBomb>(go);
		b.Explosion_prefab = blast;
		b.damage = damage;
		b.damageRadius = radius;
		// An empty array, not null, so the bomb ignores no colliders of its own.
		b.collidersToIgnore = new Collider[0];
		Audio(go);
		return go;
	}

	static void Clouds()
	{
		for (int i = 1; i <= 3; i++)
		{
			// Cloud1 to Cloud3, each a flat 100 × 60 shape.
			GameObject c = Kit.Prefab("MainPrefabs/Clouds/Cloud" + i);
			Shape(c, 100, 60, 1);
		}
	}

	// ---------- terrain (TerrainLoader loads TerrainPath + the stored location; "" when none is stored) ----------

	static void Terrain(string location)
	{
		GameObject root = Kit.Prefab(TerrainPath + location);
		// Only the default terrain is renamed; the others keep the name given by their path.
		if (location == "") root.name = "Terrain_Default";
		// The root and its four LOD groups stay on layer 9; only the Tiles branch is put on
		// Ground.
		root.layer = 9;
		string tp = "Terrains/Textures/";
		Material ground = Mat("TerrainGround", Tex("ground_quarter"));
		GameObject tiles = Obj("Tiles", root, 0, 0, 0, null, Ground);
		GameObject[] lods = new GameObject[4];
		// The LOD groups are parked 1000 m below the ground, and their tiles below are given
		// disabled renderers.
		for (int l = 0; l < 4; l++) lods[l] = Obj("LOD" + l, root, 0, -1000, 0);
		for (int i = 0; i < 4; i++)
		{
			// four 4 km tiles around the airbase, the ground's top at y 0
			string n = "Tile" + i;
			// Even i gives x -2000 and odd gives x 2000, while i < 2 gives z -2000. So Tile0
			// (-2000, -2000), Tile1 (2000, -2000), Tile2 (-2000, 2000) and Tile3 (2000, 2000)
			// cover an 8 km square centred on the origin.
			GameObject t = Obj(n, tiles, (i % 2 == 0 ? -2000 : 2000), 0, (i < 2 ? -2000 : 2000));
			Shape(t, 4000, 40, 4000, -20, ground);
			// The MeshCollider's bounds come from the blank mesh, which is 40 m thick with its top
			// at y 0, and it inherits the Ground layer from Tiles.
			Add<MeshCollider>(t);
			// Each LOD group gets its own tiles named Tile0 to Tile3, matching the per-LOD texture
			// paths that Textures registers.
			for (int l = 0; l < 4; l++) Shape(Obj(n, lods[l]), 4000, 40, 4000, -20, ground).enabled = false;
		}
		LODTerrainManager lm = Add<LODTerrainManager>(root);
		lm.terrainParentGO = tiles;
		lm.LOD0_terrain = lods[0]; lm.LOD1_terrain = lods[1]; lm.LOD2_terrain = lods[2]; lm.LOD3_terrain = lods[3];
		lm.LOD0_texture_path = tp + "LOD0/"; lm.LOD1_texture_path = tp + "LOD1/";
		lm.LOD2_texture_path = tp + "LOD2/"; lm.LOD3_texture_path = tp + "LOD3/";
		TextureResManager tr = Add<TextureResManager>(root);
		// The one ground material is shared by the tiles and this manager, which swaps its texture
		// between the three resolutions registered in Textures.
		tr.materials = new[] { ground };
		tr.orgPath = tp;
		tr.FullRes_Textures_path = new[] { "ground_full" };
		tr.HalfRes_Textures_path = new[] { "ground_half" };
		tr.QuatRes_Textures_path = new[] { "ground_quarter" };
		tr.ignoreQuarterRest = false;
		// trees dropped on the ground at start, rocks snapped by their own mask
		GameObject trees = Obj("Trees", root);
		for (int i = 0; i < 4; i++)
		{
			// Trees at x -300, -260, -220 and -180 (z 300), starting 60 m up.
			GameObject tree = Obj("Tree" + i, trees, -300 + 40 * i, 60, 300);
			Shape(tree, 4, 10, 4, 5);
			Add<SnapOnTerrain>(tree);
			GameObject rock = Obj("Rock" + i, trees, 300, 80, -200 + 30 * i);
			Shape(rock, 3, 2, 3, 1);
			// 1 << Ground is 256, so the rocks start 80 m up and snap only onto the tiles, not the
			// default-layer paving.
			Add<SnapOnStart>(rock).snapOnLayer = 1 << Ground;
		}
	}

	static void Textures()
	{
		string tp = "Terrains/Textures/";
		// Registers the three ground resolutions that TextureResManager names.
		foreach (string q in new[] { "ground_full", "ground_half", "ground_quarter" }) StandIn.RegisterResource(tp + q, Tex(q));
		for (int l = 0; l < 4; l++)
			for (int i = 0; i < 4; i++) StandIn.RegisterResource(tp + "LOD" + l + "/Tile" + i, Tex("Tile" + i + "_lod" + l));
		foreach (string a in new[] { "H-19", "H-34", "UH-1D", "A-1H", "ASK21" })
			foreach (string q in new[] { "_full", "_half" })
				StandIn.RegisterResource("Models/Aircrafts/" + a + "/textures/" + a + "_body" + q, Tex(a + "_body" + q));
		// the airbase's extra buildings that MultiPartLoader adds at full and half texture levels
		GameObject extra = Kit.Prefab("MainPrefabs/Airbase_prefabs/Hangars");
		// Three 20 × 8 × 30 hangars at x 0, 40 and 80, with their bases at y 0.
		for (int i = 0; i < 3; i++) Shape(Obj("ExtraHangar" + i, extra, 40 * i, 0, 0), 20, 8, 30, 4);
		Add<MeshColliderManagerOnActive>(extra);
	}

	// ---------- aircraft: the parts every aircraft has ----------

	class Parts
	{
		/// <summary>
		/// The components Common creates, kept together so the later builders (Engine, Instruments,
		/// Gun, Pod, Drops, Weapons, Network) can wire their parts to them.
		/// </summary>
		public GameObject root, model;
		public Rigidbody rb;
		public SimAircraft ac;
		public SimAtmosphere atm;
		public SimAircraftControl ctl;
		public AccelerometerCal cal;
		public SimDamagablePart dmg;
		public SimTurbineEngine engine;
		/// <summary>
		/// The root's box and the crash box; guns and rocket pods share this same array as the
		/// colliders their rounds ignore.
		/// </summary>
		public Collider[] own;
	}

	/// <summary>
	/// The crash values are the body box's width, height, length and centre y, and all four must be
	/// given. cgZ is 0 in every call here.
	/// </summary>
	static Parts Common(string name, string path, float mass, string shortName, float bodyY, float bodyLength, float cgZ, params float[] crash)
	{
		Parts p = new Parts();
		p.root = Kit.Prefab(path + name);
		// Tagged Player and on the Aircraft layer, which TargetMask includes; the player's own
		// gunners take that bit back out.
		p.root.tag = Utils.tagPlayer;
		p.root.layer = Aircraft;
		// The rigidbody goes on first so SimAircraft, the gunners and the hangers can point at it;
		// Plane later lowers its angular drag from 3 to 2.
		p.rb = Add<Rigidbody>(p.root);
		p.rb.mass = mass;
		p.rb.angularDrag = 3;
		p.ac = Add<SimAircraft>(p.root);
		p.ac.myRigid = p.rb;
		p.ac.transformCG = Obj("CG", p.root, 0, bodyY, cgZ).transform;
		p.ac.terrainLayer = GroundMask;
		p.atm = Add<SimAtmosphere>(p.root);
		p.atm.aircraft = p.ac;
		p.ctl = Add<SimAircraftControl>(p.root);
		p.ctl.aircraft = p.ac;
		p.cal = Add<AccelerometerCal>(p.root);
		p.cal.control = p.ctl;
		p.dmg = Add<SimDamagablePart>(p.root);
		// The explosion and flame fields are null unless Effects ran before this.
		p.dmg.Explosion_prefab = explosion;
		p.dmg.Flame_prefab = flame;
		SimDamageSoundEffects se = Add<SimDamageSoundEffects>(p.root);
		se.audioSource = Audio(p.root);
		se.audioClips = new[] { Clip("hit1"), Clip("hit2"), Clip("hit3") };
		Add<SimDamageDisplay>(p.root).damagablePart = p.dmg;
		Add<StateSyncNET>(p.root);
		Add<ShowFlightData>(p.root).aircraft = p.ac;
		// The HUD highlight looks for aircraft and layers 22 and up.
		Add<HUDHightLightScript>(p.root).layerMask = TargetMask;
		SimSoundEffectManager wind = Add<SimSoundEffectManager>(p.root);
		wind.aircraft = p.ac;
		wind.wind = Audio(Obj("WindSound", p.root), true);

		// the root's collider (tagged Player: Reload, TurnPoint) and the part that meets the ground first in a
		// crash, tagged as the body (SimDamagablePart breaks it above 10 m/s, other parts above 100)
		Collider rootCol = Box(p.root, 2, 2, bodyLength, bodyY);
		GameObject body = Obj("Body", p.root, 0, 0, 0, Utils.tagMyAircraftBody);
		// For the helicopter (2.4, 0.5, 4, -1.45) the body box spans y -1.7 to -1.2, so its bottom
		// is the lowest collider.
		Collider bodyCol = Box(body, crash[0], crash[1], crash[2], crash[3]);
		p.model = Obj("Model", p.root);
		// The short name ties the body texture and material to the resource paths registered in
		// Textures.
		Texture lowTex = Tex(shortName + "_body");
		Material bodyMat = Mat(shortName + "_body", lowTex);
		MeshRenderer fus = Shape(Obj("Fuselage", p.model), 2, 2, bodyLength, bodyY, bodyMat);
		GameObject hiDetail = Obj("HiDetail", p.model);
		Shape(hiDetail, 0.5f, 0.5f, 0.5f, bodyY + 1);
		// The high-detail part starts inactive.
		hiDetail.SetActive(false);
		GameObject loDetail = Obj("LoDetail", p.model);
		Shape(loDetail, 0.5f, 0.5f, 0.5f, bodyY + 1);
		PartRenderingManager prm = Add<PartRenderingManager>(p.model);
		prm.PartsToEnable_FullRes = new[] { hiDetail };
		prm.PartsToDisable_FullRes = new[] { loDetail };
		prm.PartsToEnable_HalfRes = new GameObject[0];
		prm.PartsToDisable_HalfRes = new GameObject[0];
		prm.PartsToEnable_QuatRes = new GameObject[0];
		// At quarter resolution the high-detail part is disabled again.
		prm.PartsToDisable_QuatRes = new[] { hiDetail };
		MultiTextureResManager mt = Add<MultiTextureResManager>(p.model);
		mt.targetMaterial = bodyMat;
		mt.TexturePath = "Models/Aircrafts/" + shortName + "/textures/";
		MultiMaterialManager mm = Add<MultiMaterialManager>(p.model);
		mm.FullResMaterial = Mat(shortName + "_full");
		mm.HalfResMaterial = Mat(shortName + "_half");
		mm.QuaResMaterial = Mat(shortName + "_quarter");
		// Only the fuselage object takes the material swaps.
		mm.Targets = new[] { fus.gameObject };

		// where enemies aim and what waypoints of "reach" see: leads the aircraft by its velocity
		GameObject aim = Obj("AimSpot", p.root, 0, bodyY, 0, Utils.tagAimSpotUSA);
		Sphere(aim, 2, true);
		Add<AimSpotScript>(aim).simAircraft = p.ac;

		GameObject shadow = Obj("BlobShadow", p.root, 0, bodyY + 3, 0);
		// Turning 90° about x points the projector's forward axis straight down.
		shadow.transform.localEulerAngles = new Vector3(90, 0, 0);
		ShadowManager sm = Add<ShadowManager>(shadow);
		sm.simAircraft = p.ac;
		sm.shadowProjector = Add<Projector>(shadow);
		// p.own is set last, after both colliders exist; Gun and Pod, called later, read it.
		p.own = new[] { rootCol, bodyCol };
		return p;
	}

	static SimTurbineEngine Engine(Parts p, float maxRpm, float minRpm, float up, float down)
	{
		// The engine object sits 2 m ahead of the root.
		GameObject go = Obj("Engine", p.root, 0, 0, 2);
		SimTurbineEngine e = Add<SimTurbineEngine>(go);
		e.aircraftControl = p.ctl;
		e.useThrottle = true;
		e.engineON = true;
		e.engineMaxRPM = maxRpm;
		e.engineMinRPM = minRpm;
		// The engine starts running at its minimum RPM: 1000 for the helicopters and 400 for the
		// A-1H.
		e.engineRPM = minRpm;
		e.engineUPResponse = up;
		e.engineDNResponse = down;
		e.engineSound = Audio(go, true);
		e.engineExhaust = Mat("Exhaust");
		// Storing the engine here lets Instruments add the RPM gauge, so Engine must run before
		// Instruments.
		p.engine = e;
		return e;
	}

	static void Instruments(Parts p, float y, float z)
	{
		// The gauges are laid out in rows at y 0, -0.2 and -0.4 inside the cockpit, stepping 0.2
		// along x from -0.3.
		GameObject c = Obj("Cockpit", p.root, 0.3f, y, z);
		ASI asi = Add<ASI>(Obj("ASI", c, -0.3f, 0, 0));
		asi.aircraft = p.ac;
		asi.objIndicator = Obj("Needle", asi.gameObject);
		asi.UnitPerDash = 20;
		// Twenty-one entries from 0 to 360 in steps of 18.
		asi.speedTable = Table(18, 21);
		ALT alt = Add<ALT>(Obj("ALT", c, -0.1f, 0, 0));
		alt.aircraft = p.ac;
		alt.indicator0000 = Obj("Needle10000", alt.gameObject).transform;
		alt.indicator000 = Obj("Needle1000", alt.gameObject).transform;
		alt.indicator00 = Obj("Needle100", alt.gameObject).transform;
		VSI vsi = Add<VSI>(Obj("VSI", c, 0.1f, 0, 0));
		vsi.aircraft = p.ac;
		vsi.indicator = Obj("Needle", vsi.gameObject).transform;
		GameObject ahiGo = Obj("AHI", c, 0.3f, 0, 0);
		AHI ahi = Add<AHI>(ahiGo);
		ahi.ball = Obj("Ball", ahiGo);
		ahi.gyro = Obj("Gyro", ahiGo);
		ahi.gyro2 = Obj("Gyro2", ahiGo);
		AHI_Improved ahi2 = Add<AHI_Improved>(Obj("AHI2", c, 0.5f, 0, 0));
		ahi2.aircraft = p.ac;
		ahi2.tPitchPivot = Obj("PitchPivot", ahi2.gameObject).transform;
		// The bank pivot is a child of the pitch pivot, so bank turns inside pitch; the axis
		// letters match that nesting.
		ahi2.tBankPivot = Obj("BankPivot", ahi2.tPitchPivot.gameObject).transform;
		ahi2.pitchAxis = "X";
		ahi2.bankAxis = "Z";
		Compass cmp = Add<Compass>(Obj("Compass", c, -0.3f, -0.2f, 0));
		cmp.tAircraft = p.root.transform;
		cmp.tIndicator = Obj("Card", cmp.gameObject).transform;
		TurnCoordinator tc = Add<TurnCoordinator>(Obj("TurnCoordinator", c, -0.1f, -0.2f, 0));
		tc.aircraft = p.ac;
		tc.tball = Obj("Ball", tc.gameObject).transform;
		tc.tTurnIndicator = Obj("Plane", tc.gameObject).transform;
		// Only aircraft with an engine get an RPM gauge, so the glider (engine null) has none.
		if (p.engine != null)
		{
			EngineRPM rpm = Add<EngineRPM>(Obj("RPM", c, 0.1f, -0.2f, 0));
			rpm.engine = p.engine;
			rpm.objIndicator = Obj("Needle", rpm.gameObject);
			// Eighty-one entries from 0 to 240 in steps of 3.
			rpm.speedTable = Table(3, 81);
		}
		Gmeter g = Add<Gmeter>(Obj("Gmeter", c, 0.3f, -0.2f, 0));
		// the weight hangs from the meter's origin on a spring that its weight stretches 1 m at 1 G: its drop is the load
		GameObject weight = Obj("Weight", g.gameObject);
		Rigidbody wrb = Add<Rigidbody>(weight);
		SpringJoint spring = Add<SpringJoint>(weight);
		spring.connectedBody = p.rb;
		// A new rigidbody has Unity's default mass of 1 kg, so the spring constant is 9.81 N/m.
		spring.spring = wrb.mass * 9.81f;
		spring.damper = 3;
		g.tweight = weight.transform;
		g.tNeedle = Obj("Needle", g.gameObject).transform;
		GPSsimple gps = Add<GPSsimple>(Obj("GPS", c, 0.5f, -0.2f, 0));
		gps.aircraft = p.ac;
		// One turn-point slot, left empty here.
		gps.turnPoints = new Transform[1];
		gps.textTrack = Text("txtTrack", gps.gameObject);
		gps.textTP = Text("txtTurnPoint", gps.gameObject);
		gps.textDist = Text("txtDistance", gps.gameObject);
		gps.textBrg = Text("txtBearing", gps.gameObject);
		GameObject vario = Obj("Vario", c, -0.3f, -0.4f, 0);
		SimVario v = Add<SimVario>(vario);
		v.myRigid = p.rb;
		v.aircraft = p.ac;
		v.indicator = Obj("Needle", vario).transform;
		v.varioMinLift = 0.5f;
		Audio(vario, true);
		// The clock's text object is parented to the cockpit, not to the chronometer.
		Add<Chronometer>(Obj("Chronometer", c, -0.1f, -0.4f, 0)).textLCD = Text("txtClock", c);
	}

	public static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0, string text = "")
	{
		// The text sits at z 0 under its parent, and the empty default leaves it blank.
		TextMesh t = Add<TextMesh>(Obj(name, parent, x, y, 0));
		t.text = text;
		return t;
	}

	// Camera mounts the scene's cameras find by tag: 1 the pilot's eye, 2 the orbit view (turned and zoomed by the pad).
	static void Mounts(Parts p, float headY, float headZ)
	{
		// The head sits 0.4 m right of centre.
		GameObject head = Obj("Head", p.root, 0.4f, headY, headZ);
		Add<PilotHeadEffects>(head).acf = p.ac;
		GameObject pivot1 = Obj("CamPivot1", head, 0, 0, 0, "CamPivot1");
		CameraMountZoomPan zp = Add<CameraMountZoomPan>(pivot1);
		// The pilot's-eye mount pans but does not zoom.
		zp.enableZoom = false;
		zp.defaultScale = 1;
		Add<CameraMountBodyMove>(pivot1);
		Obj("CamMount1", pivot1, 0, 0, 0, "CamMount1");
		GameObject pivot2 = Obj("CamPivot2", p.root, 0, headY, 0, "CamPivot2");
		zp = Add<CameraMountZoomPan>(pivot2);
		zp.defaultScale = 1;
		// The orbit view scales between 0.35 and 5, starting at 1.
		zp.minScale = 0.35f;
		zp.maxScale = 5;
		// The orbit camera's mount sits 3 m above and 18 m behind the pivot.
		Obj("CamMount2", pivot2, 0, 3, -18, "CamMount2");
	}

	static SimAirfoil Airfoil(Parts p, string name, GameObject parent, float x, float y, float z, float area, float trim, float roll = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// A roll of 90° stands the surface upright for fins and rudders; the default 0 keeps it
		// flat.
		go.transform.localEulerAngles = new Vector3(0, 0, roll);
		SimAirfoil a = Add<SimAirfoil>(go);
		a.aircraft = p.ac;
		a.atmosphere = p.atm;
		a.wingArea = area;
		// The trim is passed through as given: the plane's wings take their incidence here and its
		// elevators take 0.3.
		a.alpha_trim = trim;
		return a;
	}

	static SimMachineGun Gun(Parts p, string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		SimMachineGun g = Add<SimMachineGun>(go);
		g.ownerGO = p.root;
		g.simAircraft = p.ac;
		g.goBullet = bullet;
		// The muzzle flash sits 0.5 m ahead of the barrel.
		g.muzzleFlash = Obj("MuzzleFlash", go, 0, 0, 0.5f);
		g.collidersToIgnore = p.own;
		Audio(go);
		return g;
	}

	static SimRocketLauncher Pod(Parts p, string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		SimRocketLauncher l = Add<SimRocketLauncher>(go);
		l.ownerGO = p.root;
		l.goRocket = rocket;
		l.simAircraft = p.ac;
		l.muzzleFlash = Obj("MuzzleFlash", go, 0, 0, 1);
		l.collidersToIgnore = p.own;
		// Each pod has a reload time of 10.
		l.reLoadTime = 10;
		Audio(go);
		return l;
	}

	static GameObject GunGroup(GameObject weapons, string name, string desc, int load, float rate, bool alternate, params GameObject[] guns)
	{
		GameObject go = Obj(name, weapons);
		MultipleGunShootManager m = Add<MultipleGunShootManager>(go);
		m.weaponDesc = desc;
		// The load sets both the full load and the starting count.
		m.fullLoad = m.count = load;
		m.fireRate = rate;
		m.alternateWeapon = alternate;
		// Alternating groups fire once per shot and the others three times, 0.05 s apart.
		m.repeat = alternate ? 1 : 3;
		m.delayTime = 0.05f;
		m.Weapons = guns;
		Audio(go);
		return go;
	}

	static GameObject Drops(Parts p, GameObject weapons, string name, string desc, GameObject ordnance, float y, params float[] xs)
	{
		GameObject go = Obj(name, weapons);
		WeaponDrop d = Add<WeaponDrop>(go);
		d.weaponDesc = desc;
		// The load is one per hanger position, so the two x values given for bombs or napalm make
		// a load of 2.
		d.fullLoad = d.count = xs.Length;
		d.dropRate = 25;
		d.loads = new GameObject[xs.Length];
		for (int i = 0; i < xs.Length; i++)
		{
			// The hangers hang from the aircraft root on the Ordnance layer, not under the weapons
			// group; d.loads points at them.
			GameObject h = Obj(name + "Hanger" + i, p.root, xs[i], y, 0.5f, null, Ordnance);
			WeaponHanger wh = Add<WeaponHanger>(h);
			wh.playerRigid = p.rb;
			wh.ordnance_prefab = ordnance;
			d.loads[i] = h;
		}
		return go;
	}

	static WeaponsManager Weapons(Parts p, GameObject[] groups, AIGunner[] gunners)
	{
		// Find needs the aircraft's Weapons child to exist already: Heli and Plane both create it
		// before this call, or Find returns null and gameObject throws.
		WeaponsManager wm = p.root.transform.Find("Weapons").gameObject.AddComponent<WeaponsManager>();
		wm.Weapons = groups;
		// Kept the same length and order as the groups; only the helicopters' door-gun group has a
		// gunner, and the others' entries are null.
		wm.AIGunnersToDisable = gunners;
		return wm;
	}

	static AnimationMixer Mixer(Parts p, bool gear, params string[] suspension)
	{
		GameObject go = Obj("Animator", p.root);
		Animation anim = Add<Animation>(go);
		// Seven control clips, each 10 long, are always added whether or not the aircraft uses
		// them.
		foreach (string c in new[] { "elevator", "aileron", "rudder", "throttle", "gear", "flaps", "airbrakes" }) AnimClip(anim, c, 10);
		foreach (string c in suspension) AnimClip(anim, c, 10);
		AnimationMixer m = Add<AnimationMixer>(go);
		m.target = anim;
		m.aircraftControl = p.ctl;
		m.aircraft = p.ac;
		// One flag sets gear, flaps and airbrakes together: true for the A-1H, false for the
		// helicopters and the glider.
		m.hasGear = m.hasFlaps = m.hasAirbrakes = gear;
		m.suspensionClipNames = suspension;
		// The array is sized to the clip names and left empty; Plane fills one slot per wheel.
		m.suspensionAnimators = new SuspensionAnimator[suspension.Length];
		return m;
	}

	// ---------- helicopters ----------

	static void Heli(string name, string display, string title, float mass, bool gunship, AircraftProfile.Availability av, bool locked)
	{
		// Takes the middle part of the name: "heli_H-19_player" gives "H-19", matching the texture
		// folders in Textures.
		string sn = name.Split('_')[1];
		// on its skids, which take the landing: a hard one breaks them; the root (where AI gunners aim, and
		// the height SimAircraft measures from) is the cabin's middle, 1.7 m above the ground at rest
		Parts p = Common(name, AircraftPath, mass, sn, 0, 9, 0, 2.4f, 0.5f, 4, -1.45f);
		p.ac.bodyDragCo = 0.15f;
		p.rb.drag = 0.15f;
		SimTurbineEngine engine = Engine(p, 6000, 1000, 0.5f, 0.3f);

		// main rotor: lift from engine RPM and throttle, cyclic and pedal torques, the rotor's own airfoil
		GameObject rotor = Obj("MainRotor", p.root, 0, 1.5f, 0);
		SimHeliRotor hr = Add<SimHeliRotor>(rotor);
		hr.atmosphere = p.atm;
		hr.aircraft = p.ac;
		hr.aircraftControl = p.ctl;
		hr.heliEngine = engine;
		hr.gearRatio = 0.054f;
		// full throttle lifts 1.5 times the weight; hover near 0.82
		hr.liftFactor = mass * 0.002f;
		hr.stablizerConst = 1;
		// Also scaled by mass: for 3000 kg, roll -30, pitch 150 and yaw 300.
		hr.rollControlFactor = -mass / 100;
		hr.pitchControlFactor = mass / 20;
		hr.yawControlFactor = mass / 10;
		GameObject hub = Obj("RotorHub", rotor);
		hr.rotorsAnimation = Add<Animation>(hub);
		hr.rotorsAnimationClip = AnimClip(hr.rotorsAnimation, "rotor", 1);
		// The static blades and the spin disc are both 14 m across.
		hr.rotorStaticRender = new Renderer[] { Shape(Obj("Blades", hub), 14, 0.1f, 0.4f) };
		hr.rotorSpinRender = new Renderer[] { Shape(Obj("BladeDisc", hub), 14, 0.05f, 14) };
		hr.rotorSoundEffect = Audio(rotor, true);
		hr.bladeSoundEffect = Audio(Obj("BladeSound", rotor), true);
		// This airfoil is added straight to the rotor object, not through Airfoil, so it keeps
		// that object's orientation and has no trim.
		hr.airfoil = Add<SimAirfoil>(rotor);
		hr.airfoil.aircraft = p.ac;
		hr.airfoil.atmosphere = p.atm;
		hr.airfoil.wingArea = 3;
		Add<SimNACA_2412>(rotor);

		// tail: fin (the pedal mix) and stabiliser on flat-plate tables
		// a trigger box on the zone layer, as the hook's: off the aircraft layer, which the HUD marks
		GameObject tail = Obj("Stabilizers", p.root, 0, 0.1f, -6.5f, null, Zone);
		// Fin and stabiliser are given zero area here; SimAreaCalc gets their areas from the box
		// below.
		hr.verticalStab = Airfoil(p, "Fin", tail, 0, 0.5f, 0, 0, 0, 90);
		hr.verticalStab.isEnableGroundEffect = false;
		SimAreaCalc area = Add<SimAreaCalc>(tail);
		area.verAirfoil = hr.verticalStab;
		area.horAirfoil = Airfoil(p, "HStab", tail, 0, 0, 0, 0, 0);
		area.horAirfoil.isEnableGroundEffect = false;
		// the tail's box gives the stabiliser 2 m2 and the fin 1.5 m2
		area.coll = Box(tail, 2, 1.5f, 1, 0, true);
		Add<SimNACA_plate>(tail).extAirfoils = new SimAirfoil[0];
		Audio(Obj("TailRotor", tail, 0.3f, 1, -0.5f), true);

		// The dust sensor sits just under the rotor and looks for the ground through GroundMask.
		GameObject dust = Obj("RotorDust", p.root, 0, 1.3f, 0);
		SimRotorDust rd = Add<SimRotorDust>(dust);
		rd.control = p.ctl;
		rd.terrainMask = GroundMask;
		rd.peDustParticle = Particles(Obj("Dust", dust));

		GameObject sounds = Obj("Sounds", p.root);
		SimSoundEffectHeli sh = Add<SimSoundEffectHeli>(sounds);
		sh.rotorAirfoil = hr.airfoil;
		sh.atmosphere = p.atm;
		sh.turbineEngine = engine;
		sh.rotorSimulator = hr;
		sh.audioINSIDE = Audio(Obj("Inside", sounds), true);
		sh.audioOUTSIDE = Audio(Obj("Outside", sounds), true);
		sh.audioENGINE = Audio(Obj("EngineSound", sounds), true);

		GameObject ap = Obj("AutoPilot", p.root);
		SimHeliAutoPilot hap = Add<SimHeliAutoPilot>(ap);
		hap.simAircraft = p.ac;
		hap.simAircraftControl = p.ctl;
		// as set in the inspector: the script's default 0.01 gives too little cyclic to hold the speed
		hap.gainPitch = 0.2f;
		// No suspension clips, so the mixer's suspension arrays are empty.
		Mixer(p, false);
		Instruments(p, 0.4f, 2.2f);
		Mounts(p, 0.6f, 1.6f);

		SimHeliDamage hd = Add<SimHeliDamage>(p.root);
		hd.simDamagable = p.dmg;
		hd.smokeFlames = new[] { smoke };
		hd.alarm = Audio(Obj("Alarm", p.root));
		hd.rotors = new[] { rotor };
		// Damage can take out the main rotor and the engine.
		hd.engines = new[] { engine.gameObject };

		// door gunner: an AI gunner the aim camera hands to the player (GunTurretController), the FLIR camera on its target
		GameObject gunner = Obj("DoorGunner", p.root, 1.3f, 0.1f, 0.5f);
		// Turning 90° about y points the gunner's forward out the right-hand door, where it sits
		// at x 1.3.
		gunner.transform.localEulerAngles = new Vector3(0, 90, 0);
		GameObject mount = Obj("DoorGunMount", gunner);
		AIGunner ai = Add<AIGunner>(gunner);
		ai.tGun = mount.transform;
		ai.platformRig = p.rb;
		// Removing bit 13 leaves only layers 22 and up, so the door gunner never targets aircraft.
		ai.targetLayer = TargetMask & ~(1 << Aircraft);
		ai.range = 800;
		ai.max_target_offset_angle = 5;
		ai.minfireRate = 10;
		ai.maxfireRate = 20;
		SimMachineGun doorGun = Gun(p, "DoorGunBarrel", mount, 0, 0, 0.5f);
		// The door gun swaps Gun's heavier round for the light one.
		doorGun.goBullet = lightBullet;
		GameObject flir = Obj("FLIRCamera", mount);
		Camera fc = Add<Camera>(flir);
		fc.fieldOfView = 10;
		// The FLIR view draws every layer but the touch UI.
		fc.cullingMask = ~(1 << UI);
		Add<FLIR_controller>(flir).gunner = ai;
		GameObject pivot3 = Obj("CamPivot3", gunner, 0, 0.3f, 0, "CamPivot3");
		CameraMountAccelPan cap = Add<CameraMountAccelPan>(pivot3);
		cap.heliAutoPilot = hap;
		cap.accelCalibration = p.cal;
		// The accel-pan mount starts disabled.
		cap.enabled = false;
		CameraMountZoomPan zp3 = Add<CameraMountZoomPan>(pivot3);
		zp3.enableZoom = false;
		zp3.defaultScale = 1;
		Obj("CamMount3", pivot3, 0, 0, 0, "CamMount3");
		OverrideDefaultFOV fov = Add<OverrideDefaultFOV>(p.root);
		// The gunships get a 20° field of view and the others 30°.
		fov.overrideFOV = gunship ? 20 : 30;

		GameObject weapons = Obj("Weapons", p.root);
		// The door gun's group has 600 rounds, rate 5, firing three at a time.
		GameObject door = GunGroup(weapons, "DoorGun", "M60D Door Gun", 600, 5, false, doorGun.gameObject);
		WeaponsManager wm;
		if (gunship)
		{
			GameObject rockets = GunGroup(weapons, "Rockets", "FFAR Rockets", 14, 15, true,
				Pod(p, "RocketPodL", p.root, -1.6f, -0.5f, 0.5f).gameObject, Pod(p, "RocketPodR", p.root, 1.6f, -0.5f, 0.5f).gameObject);
			GameObject guns = GunGroup(weapons, "Guns", "M60 Guns", 1000, 5, false,
				Gun(p, "GunL", p.root, -1.5f, -0.7f, 1).gameObject, Gun(p, "GunR", p.root, 1.5f, -0.7f, 1).gameObject);
			// The gunner is listed against the door-gun group only.
			wm = Weapons(p, new[] { door, rockets, guns }, new[] { ai, null, null });
		}
		else wm = Weapons(p, new[] { door }, new[] { ai });
		GunTurretController gt = Add<GunTurretController>(pivot3);
		gt.cameraMountAccelPan = cap;
		gt.cameraMountZoomPan = zp3;
		// & binds tighter than |, so this is GroundMask | (TargetMask & ~(1 << 13)): bits 0 and 8
		// plus 22 to 31, letting the player's shots hit ground but not aircraft.
		gt.hitLayer = GroundMask | TargetMask & ~(1 << Aircraft);
		gt.tGun = mount.transform;
		gt.AIGunnerToDisable = ai;
		gt.heliAP = hap;
		gt.wpManager = wm;

		// troops (SimTransportable, found by soldiers on the cabin layer) and the sling-load hook
		GameObject cabin = Obj("Cabin", p.root, 0, -0.2f, 0, null, Cabin);
		Sphere(cabin, 12, true);
		SimTransportable st = Add<SimTransportable>(cabin);
		st.aircraft_rig = p.rb;
		st.seats = new Transform[6];
		// Seats alternate x -0.6 and 0.6; integer division gives z 1, 1, 0, 0, -1, -1 for i 0 to
		// 5.
		for (int i = 0; i < 6; i++) st.seats[i] = Obj("Seat" + i, cabin, i % 2 == 0 ? -0.6f : 0.6f, 0, 1 - i / 2).transform;
		st.deploySpots = new Transform[3];
		// Three deploy spots 4 m to the right and 1.5 m down, at z -2, 0 and 2.
		for (int i = 0; i < 3; i++) st.deploySpots[i] = Obj("Deploy" + i, cabin, 4, -1.5f, -2 + 2 * i).transform;
		// The hook is tagged Hoist and sits on the zone layer, 2.7 m below the root.
		GameObject hook = Obj("Hoist", p.root, 0, -2.7f, 0, "Hoist", Zone);
		Sphere(hook, 1, true);
		Rigidbody hrb = Add<Rigidbody>(hook);
		hrb.mass = 5;
		hrb.drag = 1;
		SpringJoint sj = Add<SpringJoint>(hook);
		sj.connectedBody = p.rb;
		// The spring pulls the 5 kg hook back to the aircraft's body once it strays past 4 m.
		sj.maxDistance = 4;
		sj.spring = 1000;

		// Network needs the finished player prefab and its mass, so it comes after everything
		// else.
		Network(name, p);
		Display(display, name, title, av, locked, gunship ? "M60D door gun, 2 M60, 14 FFAR rockets" : "M60D door gun, hoist, 6 troops");
	}

	// ---------- fixed wing: the plane (engine, gear, flaps, airbrake, weapons) or the glider (none of these) ----------

	static void Plane(string name, string display, string title, string path, float mass, bool powered)
	{
		string sn = powered ? "A-1H" : "ASK21";
		// on its wheels; the belly meets the ground with the gear up
		Parts p = Common(name, path, mass, sn, -0.2f, powered ? 8 : 7, 0, 1.2f, 0.6f, 4, -1.05f);
		// the fuselage's collider well above the belly, so the belly alone takes a crash
		BoxCollider fuselage = (BoxCollider)p.own[0];
		// The root box was 2 m tall centred at -0.2, reaching y -1.2; re-centred at 0 and 1.2 m
		// tall, it spans -0.6 to 0.6.
		fuselage.size = new Vector3(2, 1.2f, powered ? 8 : 7);
		fuselage.center = Vector3.zero;
		p.ac.bodyDragCo = 0.01f;
		p.ac.landingGearDrag_coef = 0.01f;
		p.ac.AirbrakeDrag_coef = 0.03f;
		p.rb.drag = 0.01f;
		// Overrides the angular drag of 3 that Common set.
		p.rb.angularDrag = 2;
		// A-1H: 15 m span, 37 m², incidence -3, elevator trim 0.3. Glider: 17 m span, 17 m²,
		// incidence -2, no trim.
		float span = powered ? 15 : 17, area = powered ? 37 : 17, incidence = powered ? -3 : -2, trim = powered ? 0.3f : 0;
		SimTurbineEngine engine = powered ? Engine(p, 2800, 400, 0.4f, 0.4f) : null;

		// wings (NACA 64-215) with ailerons, tail surfaces on flat-plate tables (SimAirfoil takes alpha_trim off the angle of attack)
		GameObject wings = Obj("Wings", p.root, 0, -0.4f, 0);
		// Each wing carries 0.4 of the area (14.8 m² on the A-1H), centred a quarter-span out
		// (3.75 m).
		SimAirfoil wl = Airfoil(p, "WingL", wings, -span / 4, 0, 0, area * 0.4f, incidence);
		SimAirfoil wr = Airfoil(p, "WingR", wings, span / 4, 0, 0, area * 0.4f, incidence);
		// The ailerons take 0.1 of the area each, 0.4 of the span out and 0.5 m behind the wing's
		// centre.
		p.ctl.ailLeft = Airfoil(p, "AileronL", wings, -span * 0.4f, 0, -0.5f, area * 0.1f, 0);
		p.ctl.ailRight = Airfoil(p, "AileronR", wings, span * 0.4f, 0, -0.5f, area * 0.1f, 0);
		Add<SimNACA_64215>(wings);
		GameObject tail = Obj("Tail", p.root, 0, -0.1f, powered ? -6.5f : -6);
		p.ctl.eleLeft = Airfoil(p, "ElevatorL", tail, -1.5f, 0, 0, area * 0.06f, trim);
		p.ctl.eleRight = Airfoil(p, "ElevatorR", tail, 1.5f, 0, 0, area * 0.06f, trim);
		// Elevators take 0.06 of the area each and the rudder 0.05, with the rudder rolled
		// upright.
		p.ctl.rudder = Airfoil(p, "RudderSurface", tail, 0, 1, 0, area * 0.05f, 0, 90);
		Add<SimNACA_plate>(tail).extAirfoils = new SimAirfoil[0];
		// the tail stands clear of the ground's effect (it would push the tail up and sideways on the runway)
		p.ctl.eleLeft.isEnableGroundEffect = p.ctl.eleRight.isEnableGroundEffect = p.ctl.rudder.isEnableGroundEffect = false;
		// An empty flap list, not null.
		p.ctl.flaps = new SimAirfoil[0];
		p.ctl.bankGain = 2;
		p.ctl.pitchGain = 4;
		p.ctl.AilInputGain = -400;
		p.ctl.EleInputGain = -1000;
		PolarCurveModifier pc = Add<PolarCurveModifier>(p.root);
		pc.aircraft = p.ac;
		// Eight lift offsets and six drag offsets, each running down to 0.
		pc.cl_offsets = new[] { 0.3f, 0.3f, 0.25f, 0.2f, 0.15f, 0.1f, 0.05f, 0f };
		pc.cd_offsets = new[] { 0.02f, 0.02f, 0.015f, 0.01f, 0.005f, 0f };
		SimTorqueControl tq = Add<SimTorqueControl>(p.root);
		tq.aircraftControl = p.ctl;
		tq.aircraft = p.ac;
		// 500 for the A-1H and 60 for the glider.
		tq.elevatorTorqueFactor = mass / 10;
		tq.elevatorTorqueSmooth = 5;

		// landing gear on wheel colliders, each with its brake and suspension animation
		// tricycle gear (the nose wheel keeps braking from tipping the aircraft over); the root, the height
		// SimAircraft measures AGL from, is 2 m above the ground at rest
		string[] wheelNames = { "GearL", "GearR", "GearNose" };
		// The A-1H's wheels are 2.2 m each side of centre with the nose wheel 3 m ahead; the
		// glider's are 0.8 m and 2 m.
		float track = powered ? 2.2f : 0.8f, nose = powered ? 3 : 2;
		float[,] wheelPos = { { -track, -1.4f, -0.5f }, { track, -1.4f, -0.5f }, { 0, -1.4f, nose } };
		string[] clips = { "susp_0", "susp_1", "susp_2" };
		// The three clip names must match the order of the wheels, since slot i of the mixer gets
		// wheel i's animator.
		AnimationMixer mix = Mixer(p, powered, clips);
		GameObject[] gears = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The wheel objects sit on the landing-gear layer; their tyres below inherit it.
			GameObject w = gears[i] = Obj(wheelNames[i], p.root, wheelPos[i, 0], wheelPos[i, 1], wheelPos[i, 2], null, Gear);
			WheelCollider wc = Add<WheelCollider>(w);
			wc.radius = 0.4f;
			wc.suspensionDistance = 0.3f;
			// Scaled by mass: 5000 kg gives spring 150000 and damper 10000, and 600 kg gives 18000
			// and 1200.
			wc.suspensionSpring = new JointSpring { spring = mass * 30, damper = mass * 2, targetPosition = 0.5f };
			wc.mass = 20;
			WheelBrake wb = Add<WheelBrake>(w);
			wb.aircraft = p.ac;
			wb.aircraftControl = p.ctl;
			wb.wc = wc;
			// Half the mass: 2500 for the A-1H and 300 for the glider.
			wb.maxBrakeTorque = mass / 2;
			SuspensionAnimator sa = Add<SuspensionAnimator>(w);
			sa.aircraft = p.ac;
			sa.wc = wc;
			sa.wheelRenderer = Shape(Obj("Tyre", w), 0.3f, 0.8f, 0.8f).transform;
			Audio(w);
			sa.wheelSoundEffect = Audio(Obj("Rolling", w), true);
			mix.suspensionAnimators[i] = sa;
		}

		GameObject ap = Obj("AutoPilot", p.root);
		SimPlaneAutoPilot pap = Add<SimPlaneAutoPilot>(ap);
		pap.simAircraft = p.ac;
		pap.simAircraftControl = p.ctl;
		// Engine already ran above (or left p.engine null for the glider), so only the A-1H gets
		// the RPM gauge.
		Instruments(p, 0.2f, powered ? 1 : 1.5f);
		Mounts(p, 0.4f, powered ? 0.5f : 1.2f);
		// mount 3 (the aim camera's), as the helicopters' at the door: beside the cockpit, looking out to the right, panned by the pad
		GameObject pivot3 = Obj("CamPivot3", p.root, 1.3f, 0.4f, powered ? 0.5f : 1.2f, "CamPivot3");
		pivot3.transform.localEulerAngles = new Vector3(0, 90, 0);
		CameraMountZoomPan zp3 = Add<CameraMountZoomPan>(pivot3);
		zp3.enableZoom = false;
		zp3.defaultScale = 1;
		Obj("CamMount3", pivot3, 0, 0, 0, "CamMount3");
		// Created before both branches below, since Weapons finds it by name.
		GameObject weapons = Obj("Weapons", p.root);

		SimPlaneDamage pd = Add<SimPlaneDamage>(p.root);
		pd.simDamagable = p.dmg;
		pd.smokeFlames = new[] { smoke };
		pd.alarm = Audio(Obj("Alarm", p.root));
		pd.LeftWings = new[] { wl.gameObject, p.ctl.ailLeft.gameObject };
		pd.RightWings = new[] { wr.gameObject, p.ctl.ailRight.gameObject };
		pd.Elevators = new[] { p.ctl.eleLeft.gameObject, p.ctl.eleRight.gameObject };
		// The glider lists no engines; engine is null there.
		pd.Engines = powered ? new[] { engine.gameObject } : new GameObject[0];

		if (powered)
		{
			// propeller: thrust on the nose, spinning blades
			GameObject prop = Obj("Propeller", p.root, 0, -0.1f, 4.5f);
			SimJetThrust jt = Add<SimJetThrust>(prop);
			jt.atmosphere = p.atm;
			jt.turbineEngine = engine;
			jt.aircraft = p.ac;
			jt.RPM_Thurst_Ratio = 9;
			jt.airspeedThrustRatio = 0.002f;
			SimPropAnimation pa = Add<SimPropAnimation>(prop);
			pa.aircraft = p.ac;
			pa.propEngine = engine;
			pa.propAnimation = Add<Animation>(prop);
			pa.propAnimationClip = AnimClip(pa.propAnimation, "prop", 1);
			pa.propStaticRender = new Renderer[] { Shape(Obj("PropBlades", prop), 4, 0.2f, 0.1f) };
			pa.propSpinRender = new Renderer[] { Shape(Obj("PropDisc", prop), 4, 4, 0.05f) };

			SimLandingGear lg = Add<SimLandingGear>(p.root);
			lg.animationMixer = mix;
			lg.gearSoundSource = Audio(Obj("GearSound", p.root));
			lg.gearUpClip = Clip("gearUp");
			lg.gearDownClip = Clip("gearDown");
			lg.gearGOs = gears;
			// The same gear object is handed both to SimAircraft and to the mixer-driven scripts.
			p.ac.simLandingGear = lg;
			SimFlaps fl = Add<SimFlaps>(p.root);
			fl.aircraft = p.ac;
			fl.deploySpeed = 55;
			fl.animationMixer = mix;
			// Flaps reuse the gear's audio source rather than getting their own.
			fl.flapsSoundSource = lg.gearSoundSource;
			fl.flapsUpClip = Clip("flapsUp");
			fl.flapsDownClip = Clip("flapsDown");
			SimAutoAirBrake ab = Add<SimAutoAirBrake>(p.root);
			ab.aircraftControl = p.ctl;
			ab.aircraft = p.ac;
			// The brake has an activate speed of 150 and a deactivate speed of 140.
			ab.airspdMinActivate = 150;
			ab.airspdMinDeactivate = 140;
			ab.animationMixer = mix;
			// The mixer and SimAircraft both hold this airbrake.
			mix.airbrake = ab;
			p.ac.simAutoAirbrake = ab;
			GameObject boom = Obj("SonicBoom", p.root);
			Add<SuoerSonicEffect>(boom).aircraft = p.ac;
			Audio(boom);

			GameObject guns = GunGroup(weapons, "Guns", "20mm Cannons", 800, 5, false,
				Gun(p, "CannonL", wings, -3, 0, 1).gameObject, Gun(p, "CannonR", wings, 3, 0, 1).gameObject);
			GameObject rockets = GunGroup(weapons, "Rockets", "HVAR Rockets", 8, 15, true,
				Pod(p, "RocketRailL", wings, -5, -0.3f, 0.5f).gameObject, Pod(p, "RocketRailR", wings, 5, -0.3f, 0.5f).gameObject);
			// After the prefab comes the hanger height, then one x per hanger: bombs at -1.2 and
			// 1.2, napalm at -3.5 and 3.5, all 1 m down.
			GameObject bombs = Drops(p, weapons, "Bombs", "Mk82 Bombs", bomb, -1.0f, -1.2f, 1.2f);
			GameObject fire = Drops(p, weapons, "Napalm", "Mk7 Napalms", napalm, -1.0f, -3.5f, 3.5f);
			// No gunners, so the gunner list is empty.
			Weapons(p, new[] { guns, rockets, bombs, fire }, new AIGunner[0]);
		}
		else
		{
			// the glider has a fixed gear and no weapons: the scripts hide the gear and fire buttons
			Weapons(p, new GameObject[0], new AIGunner[0]);
			// Replaces the 0.01 body drag set above.
			p.ac.bodyDragCo = 0.005f;
		}
		Network(name, p);
		Display(display, name, title, powered ? AircraftProfile.Availability.FullVersionOnly : AircraftProfile.Availability.Free, false,
			powered ? "4 x 20mm, 8 HVAR, 2 Mk82, 2 Mk7 napalm" : "none");
	}

	// ---------- select display, network player and observer ----------

	static void Display(string display, string prefabName, string title, AircraftProfile.Availability av, bool locked, string armament)
	{
		GameObject d = Kit.Prefab("MainPrefabs/Displays/" + display);
		AircraftProfile ap = Add<AircraftProfile>(d);
		ap.prefab_Name = prefabName;
		ap.title = title;
		// History and performance texts are built from the title.
		ap.history = title + " history";
		ap.armament = armament;
		ap.performance = title + " performance";
		ap.availability = av;
		ap.locked = locked;
		Shape(Obj("Model", d), 2, 2, 8, 1);
		// The display model turns slowly on the select screen.
		Add<AutoRotate>(d).rotateSpeed = 0.5f;
	}

	// "NAME_network" (what GameManagerNET instantiates through Photon) spawns the player prefab for its owner and the observer for the others.
	static void Network(string name, Parts p)
	{
		// The observer has no flight scripts, only a body, a model and state sync.
		GameObject obs = Kit.Prefab("MainPrefabs/Observers/" + name + "_observer");
		obs.layer = Aircraft;
		Rigidbody rb = Add<Rigidbody>(obs);
		// It copies the player prefab's mass but floats without gravity, so its position comes
		// from synchronisation.
		rb.mass = p.rb.mass;
		rb.useGravity = false;
		Box(obs, 2, 2, 8, 1.5f);
		Shape(Obj("Model", obs), 2, 2, 8, 1.5f);
		Add<OwnerInfo>(obs);
		StateSyncNET ss = Add<StateSyncNET>(obs);
		ss.isObserver = true;
		ss.observerLandingGear = Obj("LandingGear", obs);
		// The observer's gear is a plain shape that StateSyncNET is given to show or hide.
		Shape(ss.observerLandingGear, 4, 1, 1, 0.5f);

		GameObject net = Kit.Prefab(name + "_network");
		PhotonView pv = Add<PhotonView>(net);
		PlayerManagerNET pm = Add<PlayerManagerNET>(net);
		// The view observes the player manager and sends its state only when it changes,
		// unreliably.
		pv.observed = pm;
		pv.synchronization = ViewSynchronization.UnreliableOnChange;
		// The network prefab holds both prefabs that it spawns.
		pm.playerPrefab = p.root;
		pm.obsrvrPrefab = obs;
	}
}
