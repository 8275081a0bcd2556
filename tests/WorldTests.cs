/*
 * Drives the game the way a player does, through Do command strings, taps and drags on named
 * controls and stepped frames, and then checks the resulting scene state: which camera is on,
 * transforms, materials, sounds and spawned objects. Most tests start with Fly, which loads the
 * menu, stores a texture level, loads the flight scene with the chosen aircraft prefab, taps start
 * and returns the object tagged as the player. Put moves that object and leaves it at rest, while
 * Near and ViewsOn back the assertions. A few tests build their own bare objects (shaking cameras,
 * thermals, Oculus helpers) and never call Fly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : GameTest
{
	/// <summary>
	/// Prefab names appended to AircraftPrefabs.AircraftPath; every test flies the helicopter
	/// except the supersonic pass, which needs the plane.
	/// </summary>
	const string Heli = "heli_H-19_player", Plane = "plane_A-1H_player";

	// The player's way in: the menu (platform defaults), what the front end stores, the flight scene, tap to start.
	static GameObject Fly(string aircraft, int textureLevel = 2)
	{
		Do("load menu");
		// Written after the menu scene and before the flight scene loads; the asset tests read
		// level 2 as the half-size set, 3 as quarter and 1 as full.
		PlayerPrefs.SetInt(Utils.keyTextureResolution, textureLevel);
		LoadMain(AircraftPrefabs.AircraftPath + aircraft, 1);
		Do("wait 4", "tap tapStart");
		// Null if nothing carries the player tag, in which case the caller's first use of the
		// result fails.
		return GameObject.FindWithTag(Utils.tagPlayer);
	}

	/// <summary>
	/// GetComponent gives null when the object lacks T, so an assertion on a member of the result
	/// then fails with a null reference rather than a clear message.
	/// </summary>
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	static Transform Tr(string name) { return Find(name).transform; }

	// Where a long flight would have taken the aircraft: the host puts it there at rest.
	static void Put(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		// Without this the aircraft would keep the speed it had before the jump; gravity and the
		// simulation still act from the next frame on.
		go.rigidbody.velocity = Vector3.zero;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		// Strict less-than, so a distance exactly equal to the tolerance fails; both vectors go
		// into the failure message.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}

	static int[] ViewsOn()
	{
		// The array order numbers the views as the tests use them: 0 cockpit, 1 orbit, 2 aim, 3
		// chase.
		CameraController[] views = Get<CameraManager>("Cameras").cameraControllers;
		// Indexes of every enabled camera, so a test expecting { 1 } also fails if two cameras are
		// on at once.
		return Enumerable.Range(0, views.Length).Where(i => views[i].camera.enabled).ToArray();
	}

	[Fact]
	public void CamerasCycleFollowTheirMountsAndTurnWithThePad()
	{
		Fly(Heli);
		Camera cockpit = Get<Camera>("cameraCockpit"), orbit = Get<Camera>("cameraOrbit"), aim = Get<Camera>("cameraAim");
		Assert.Equal(new[] { 0 }, ViewsOn());
		Assert.Equal(80, cockpit.fieldOfView);
		// A 64 px sideways drag on the pad turns the cockpit pivot by between 10 and 90 degrees of
		// yaw.
		Do("drag tapZoomPan 64 0", "wait 1");
		Transform pivot = Tr("CamPivot1");
		Assert.InRange(pivot.localEulerAngles.y, 10, 90);
		// the body leans into the look: sideways by the turn, up by its capped amount
		Assert.InRange(pivot.localPosition.x, 0.02f, 0.21f);
		Assert.InRange(pivot.localPosition.y, 0.05f, 0.0751f);
		Near(Tr("CamMount1").position, cockpit.transform.position);
		// Changing the view returns the pivot's yaw to 0 and moves the audio listener to the
		// camera that is now on.
		Do("release", "tap tapView");
		Assert.Equal(new[] { 1 }, ViewsOn());
		Assert.True(orbit.GetComponent<AudioListener>().enabled);
		Assert.False(cockpit.GetComponent<AudioListener>().enabled);
		Assert.Equal(0, pivot.localEulerAngles.y, 1);
		Near(Tr("CamMount2").position, orbit.transform.position);
		Do("wait 2", "tap tapView");
		Assert.Equal(new[] { 2 }, ViewsOn());
		Assert.Equal(30, aim.fieldOfView);
	}

	[Fact]
	public void PinchZoomIsHeldAtItsLimitsAndATapOnThePadResetsTheView()
	{
		Fly(Heli);
		// Switches to the orbit view, then drags the pad far enough to reach the zoom limits of 30
		// degrees field of view and pivot scale 0.35, with the yaw left away from 0.
		Do("tap tapView", "drag tapZoomPan 10 0", "drag tapZoomPan -400 0");
		Camera orbit = Get<Camera>("cameraOrbit");
		Transform pivot = Tr("CamPivot2");
		Assert.Equal(30, orbit.fieldOfView);
		Assert.Equal(0.35f, pivot.localScale.x, 3);
		Assert.NotEqual(0, Mathf.DeltaAngle(0, pivot.localEulerAngles.y), 1);
		// A plain tap on the pad restores all three: field of view 80, scale 1 and yaw 0.
		Do("release", "tap tapZoomPan");
		Assert.Equal(80, orbit.fieldOfView);
		Assert.Equal(1, pivot.localScale.x, 3);
		Assert.Equal(0, Mathf.DeltaAngle(0, pivot.localEulerAngles.y), 1);

		// a second finger landing while the first pans: the pinch zooms and the view stops turning
		TouchReceiverZoomPanExtension pad = Get<TouchReceiverZoomPanExtension>("tapZoomPan");
		Vector2 at = StandIn.ScreenPoint(pad.gameObject);
		// At 0.02 s a frame, finger 0 moves 4 px right on every step (40 px after ten), and finger
		// 1 lands 100 px below at step 5; after that point panX must stay 0 while zoom_mag
		// changes.
		StandIn.FrameTime = 0.02f;
		StandIn.TouchDown(0, at);
		for (int i = 1; i <= 10; i++)
		{
			if (i == 5) StandIn.TouchDown(1, at + new Vector2(0, -100));
			StandIn.TouchMove(0, at + new Vector2(4 * i, 0));
			StandIn.Step();
		}
		Assert.NotEqual(0, pad.zoom_mag);
		Assert.Equal(0, pad.panX);
	}

	[Fact]
	public void ViewsWrapAroundAndOnlyQuickTapsOfTheFirstTwoFingersCount()
	{
		Fly(Heli);
		// A one-second hold on the view button is not a tap and leaves view 0 on.
		Do("drag tapView 0 0", "wait 1", "release");
		Assert.Equal(new[] { 0 }, ViewsOn());
		// With fingers already held on Throttle and Rudder, this tap is a third finger and is
		// ignored.
		Do("drag Throttle 0 10", "drag Rudder 10 0", "tap tapView");
		Assert.Equal(new[] { 0 }, ViewsOn());
		Do("release");
		// Four quick taps pass through views 1, 2 and 3 and then wrap back to 0.
		foreach (int view in new[] { 1, 2, 3, 0 })
		{
			Do("tap tapView");
			Assert.Equal(new[] { view }, ViewsOn());
		}
	}

	[Fact]
	public void InFlightTheChaseViewTrailsThePlayerAndThePilotsHeadLeansWithTheBank()
	{
		GameObject player = Fly(Heli);
		// Full throttle, a sideways tilt of 0.2, three view taps to reach the chase camera, then
		// four seconds of flight.
		Do("drag Throttle 0 200", "release", "tilt 0.2 0 0", "tap tapView", "tap tapView", "tap tapView", "wait 4");
		SimAircraft ac = player.GetComponent<SimAircraft>();
		Assert.True(ac.altitudeAGL > 1 && ac.bankAngle < -3, "agl " + ac.altitudeAGL + " bank " + ac.bankAngle);
		// The head's roll is -0.25 times the bank: a bank of -8 degrees gives a head roll of 2
		// degrees.
		Assert.Equal(-0.25f * ac.bankAngle, Mathf.DeltaAngle(0, Tr("Head").localEulerAngles.z), 1);
		Assert.Equal(new[] { 3 }, ViewsOn());
		Transform chase = Tr("cameraChase");
		Vector3 d = player.transform.position - chase.position;
		// The chase camera points at the player within 1 degree and trails it by 20 m
		// horizontally, rounded to whole metres.
		Assert.True(Vector3.Angle(chase.forward, d) < 1);
		Assert.Equal(20, new Vector2(d.x, d.z).magnitude, 0);
	}

	[Fact]
	public void TheFlirCameraWatchesTheDoorGunnersTarget()
	{
		GameObject player = Fly(Heli);
		Camera flir = Get<Camera>("FLIRCamera");
		Assert.False(flir.enabled);
		// At rest near the ground at this spot, the door gunner has a target within 3 s, and the
		// FLIR camera, off until then, turns on and aims at it.
		Put(player, 520, 0.5f, 700);
		Do("wait 3");
		Transform target = player.GetComponentInChildren<AIGunner>().myTarget;
		Assert.NotNull(target);
		Assert.True(flir.enabled);
		Assert.True(Vector3.Angle(flir.transform.forward, target.position - flir.transform.position) < 1);
	}

	[Fact]
	public void ASupersonicPassBoomsAndShakesTheViewWhichSettlesBackOnItsMount()
	{
		GameObject player = Fly(Plane);
		Transform cam = Tr("cameraCockpit"), mount = Tr("CamMount1");
		AudioSource boom = Find("SonicBoom").audio;
		Assert.False(boom.isPlaying);
		// 350 m/s along the nose; the loop records the largest distance the cockpit camera strays
		// from its mount over five steps.
		player.rigidbody.velocity = player.transform.forward * 350;
		float shake = 0;
		for (int i = 0; i < 5; i++)
		{
			StandIn.Step();
			shake = Mathf.Max(shake, Vector3.Distance(cam.position, mount.position));
		}
		Assert.True(boom.isPlaying);
		Assert.True(shake > 0.1f, "shake " + shake);
		// A second later the camera must be back within 0.05 of the mount.
		Do("wait 1");
		Near(mount.position, cam.position);
	}

	[Fact]
	public void AShakeFadesOutWhereTheCameraStarted()
	{
		// cameras that nothing else moves, as the flight cameras before an aircraft is there to follow
		Vector3 start = new Vector3(1, 2, 3);
		// Both cameras start at (1, 2, 3); the first gets ShakeCamera and the second
		// ShakeCameraInOneSecond, each with 5.
		GameObject shortShake = new GameObject("a"), longShake = new GameObject("b");
		foreach (GameObject go in new[] { shortShake, longShake })
		{
			go.AddComponent<CameraController>();
			go.transform.position = start;
		}
		shortShake.SendMessage("ShakeCamera", 5f);
		longShake.SendMessage("ShakeCameraInOneSecond", 5f);
		StandIn.Step();
		Assert.True(Vector3.Distance(start, shortShake.transform.position) > 0.001f);
		// After 0.6 s the short shake has ended, to within 0.0001, while the long one is still
		// away from the start; after another 0.5 s, 1.1 s in all, the long one has settled too.
		StandIn.Run(0.6f);
		Near(start, shortShake.transform.position, 0.0001f);
		Assert.True(Vector3.Distance(start, longShake.transform.position) > 0.001f);
		StandIn.Run(0.5f);
		Near(start, longShake.transform.position, 0.0001f);
	}

	[Fact]
	public void TouchControlsTapDragHoldAndCentre()
	{
		GameObject player = Fly(Heli);
		// the radio is seen by the second camera only
		Do("tap tapRadio");
		Assert.True(Find("tapRadio").audio.isPlaying);
		TouchReceiver throttle = Get<TouchReceiver>("Throttle"), rudder = Get<TouchReceiver>("Rudder");
		Do("drag Throttle 0 64", "drag Rudder 48 0");
		// moved 1 and 0.75 units (64 px a unit) over travels of 2; a move is reported on the next one
		Assert.Equal(0.4f, throttle.output.y, 2);
		Assert.Equal(0.3f, rudder.output.x, 2);
		// The aircraft control's throttle input takes the receiver's output directly.
		Assert.Equal(throttle.output.y, player.GetComponent<SimAircraftControl>().inputThrottle, 3);
		Do("release");
		// Releasing returns the rudder to its original position with zero output, but the throttle
		// keeps its 0.4.
		Assert.Equal(Vector2.zero, rudder.output);
		Near(rudder.orgPos, rudder.transform.position);
		Assert.Equal(0.4f, throttle.output.y, 2);
		MultipleGunShootManager gun = Get<MultipleGunShootManager>("DoorGun");
		Do("drag tapFire 0 0", "wait 1", "release");
		// Holding fire for one second has to use at least three repeats' worth of the load; the
		// message shows how many rounds were fired.
		Assert.True(gun.count <= gun.fullLoad - 3 * gun.repeat, "fired " + (gun.fullLoad - gun.count));

		// a finger resting on the radio (the second camera's) leaves the next finger the first camera
		Do("drag tapRadio 0 0", "drag Rudder 48 0");
		Assert.Equal(0.3f, rudder.output.x, 2);
	}

	[Fact]
	public void ADragPastItsTravelIsHeldAtTheLimitAndComesBackAtOnce()
	{
		Fly(Heli);
		TouchReceiver throttle = Get<TouchReceiver>("Throttle");
		// The 40 px sideways part of the drag moves nothing, since the throttle slides on y only,
		// and the 400 px upward part is stopped between 2 and 3.25 units of travel.
		Do("drag Throttle 40 400");
		Vector3 moved = throttle.transform.position - throttle.orgPos;
		Assert.Equal(0, moved.x, 3);
		Assert.InRange(moved.y, 2, 3.25f);
		Assert.InRange(throttle.output.y, 0.5f, 1);
		// a new drag outward from the limit is held there too
		Do("release", "drag Throttle 0 400");
		Assert.Equal(moved.y, throttle.transform.position.y - throttle.orgPos.y, 3);
		Assert.InRange(throttle.output.y, 0.5f, 1);
		Do("release", "drag Throttle 0 -64");
		// Dragging 64 px down from the limit moves the knob back a full unit, with no dead travel
		// to make up first.
		Assert.Equal(moved.y - 1, throttle.transform.position.y - throttle.orgPos.y, 2);
	}

	[Fact]
	public void TheWorldSettlesOnTheGroundAroundTheSpawnedAircraft()
	{
		GameObject player = Fly(Heli);
		// the windsock, trees and rocks are placed 40 to 80 m up
		Assert.Equal(0, Tr("Windsock").position.y, 1);
		Assert.Equal(0, Tr("Tree0").position.y, 1);
		Assert.Equal(0, Tr("Rock0").position.y, 1);
		Assert.Equal("Tower", Tr("Beacon").parent.name);
		Assert.NotEqual(0, Tr("RadarDish").eulerAngles.y, 1);
		SpawnSpotScript first = Get<SpawnSpotScript>("SpawnSpot1");
		Assert.True(first.isBusy);
		Assert.False(Get<SpawnSpotScript>("SpawnSpot2").isBusy);
		// Moving the player away frees spawn spot 1 within 0.1 s, while spot 2 stays free
		// throughout.
		Put(player, 0, 30, -450);
		Do("wait 0.1");
		Assert.False(first.isBusy);
		Do("wait 6");
		// Far below the ground the player is destroyed within 0.1 s; Unity's == reports a
		// destroyed object as null.
		Put(player, 0, -1000, 0);
		Do("wait 0.1");
		Assert.True(player == null);
	}

	[Fact]
	public void FarFromTheOriginTheWorldShiftsBackAndTerrainAndWaterFollowTheCamera()
	{
		GameObject player = Fly(Heli);
		// After 3 s at x 9000 the player is back near x 0 and the airbase at -9000, so the whole
		// world has moved by the same offset.
		Put(player, 9000, 100, -450);
		Do("wait 3");
		Assert.Equal(0, player.transform.position.x, 0);
		Assert.Equal(-9000, Tr("Airbase").position.x, 0);
		Transform cam = Tr("cameraCockpit"), water = Tr("Water");
		// The water stays within 200 m of the camera horizontally and sits 1 m below SeaLevel.
		Assert.True(new Vector2(cam.position.x - water.position.x, cam.position.z - water.position.z).magnitude <= 200);
		Assert.Equal(Tr("SeaLevel").position.y - 1, water.position.y, 1);
		PlanarReflection reflection = water.GetComponent<PlanarReflection>();
		Assert.Equal(Camera.main, reflection.lastCamera);
		Assert.StartsWith("WaterTile", reflection.lastTile.name);
		// 7 km from the east tiles, 11 km from the west ones
		var lod = Object.FindObjectsOfType(typeof(LODTerrain)).Cast<LODTerrain>().ToDictionary(t => t.name, t => t.mainTexture.name);
		Assert.Equal("Tile1_lod0", lod["Tile1"]);
		Assert.Equal("Tile0_lod1", lod["Tile0"]);
	}

	[Fact]
	public void TheExplosionDemoButtonsFireEffectsAndTheThermalCloudFacesTheView()
	{
		// Loads the flight scene without an aircraft, where the explosion demo buttons are drawn.
		Do("load menu", "load main", "wait 1.5");
		Assert.Contains("Button: ExplosionSmall", StandIn.GUIItems);
		Do("gui Explosion", "wait 0.1");
		GameObject blast = Find("Explosion(Clone)");
		// The explosion appears at (0, 2, 0) with sound and exactly three spinning fragments.
		Near(new Vector3(0, 2, 0), blast.transform.position);
		Assert.True(blast.audio.isPlaying);
		var fragments = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => r.name.StartsWith("Fragment")).ToList();
		Assert.Equal(3, fragments.Count);
		Assert.All(fragments, f => Assert.True(f.angularVelocity.magnitude > 0.1f));
		Do("gui NapalmFire");
		Assert.NotNull(Find("NapalmFire(Clone)"));
		Transform thermal = Tr("Thermal1"), cloud = thermal.GetChild(0);
		Assert.Equal(600, cloud.position.y, 1);
		Assert.Equal(37.5f, cloud.lossyScale.x, 1);
		Assert.True(Vector3.Angle(Camera.main.transform.forward, cloud.forward) < 1);
		LensFlare flare = Get<LensFlare>("Sun");
		Assert.True(flare.enabled);
		// The sun's lens flare follows the fog setting and turns off within 0.1 s once fog is
		// cleared.
		RenderSettings.fog = false;
		Do("wait 0.1");
		Assert.False(flare.enabled);
		// nothing in the game sends Pause; AudioWillPause mutes its sound on it
		Find("FlightEnvironment").BroadcastMessage("Pause", true);
		Assert.True(Find("Ambience").audio.mute);
	}

	[Fact]
	public void RotorDustBlobShadowAndEngineSoundFollowTheHelicopter()
	{
		GameObject player = Fly(Heli);
		AudioSource engine = Find("EngineSound").audio;
		// Idle pitch is read before the throttle moves; full throttle must raise it by more than
		// 0.1.
		float idle = engine.pitch;
		ParticleEmitter dust = player.GetComponentInChildren<SimRotorDust>().peDustParticle;
		Projector shadow = Get<Projector>("BlobShadow");
		Do("drag Throttle 0 200", "wait 1");
		Assert.True(engine.pitch > idle + 0.1f);
		Assert.True(dust.gameObject.activeSelf);
		Assert.Equal(0, dust.transform.position.y, 1);
		// denser the nearer the ground: 40 m reach over the rotor's 3 m height
		Assert.InRange(dust.maxEmission, 5, 40);
		Assert.True(shadow.enabled);
		// At 60 m the dust emitter and blob shadow are both off within 0.6 s.
		Put(player, 0, 60, -450);
		Do("wait 0.6");
		Assert.False(dust.gameObject.activeSelf);
		Assert.False(shadow.enabled);
	}

	[Fact]
	public void SoldiersRunFrameByFrameToALandedHelicopter()
	{
		GameObject player = Fly(Heli);
		FastAnimation grunt = Get<FastAnimation>("Grunt0");
		Assert.True(grunt.stand.activeSelf);
		Vector3 start = grunt.transform.position;
		// A helicopter resting here sets Grunt0 running: the standing frame hides and exactly one
		// running frame shows.
		Put(player, -300, 0.5f, 260);
		Do("wait 5.5");
		Assert.False(grunt.stand.activeSelf);
		GameObject frame = grunt.runnings.Single(r => r.activeSelf);
		Do("wait 0.2");
		// The running frame shown changes within 0.2 s, and the soldier ends more than 3 m closer
		// to the helicopter than where he started.
		Assert.NotSame(frame, grunt.runnings.Single(r => r.activeSelf));
		Assert.True(Vector3.Distance(grunt.transform.position, player.transform.position) < Vector3.Distance(start, player.transform.position) - 3);
	}

	[Fact]
	public void ThermalsPickAnyCloudAndTintByTheirUpdraft()
	{
		// A camera tagged MainCamera and turned to (20, 70, 0) gives the clouds a view to face.
		GameObject view = new GameObject("view");
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		view.transform.eulerAngles = new Vector3(20, 70, 0);
		GameObject[] clouds = Enumerable.Range(1, 3).Select(i => (GameObject)Resources.Load("MainPrefabs/Clouds/Cloud" + i)).ToArray();
		var thermals = new List<SimThermal>();
		// Twelve thermals with the same three cloud prefabs, so the picks have room to include
		// Cloud3.
		for (int i = 0; i < 12; i++)
		{
			GameObject th = new GameObject("Thermal" + i);
			th.transform.position = new Vector3(500 * i, 200, 0);
			th.transform.localScale = new Vector3(100, 400, 100);
			th.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
			SimThermal st = th.AddComponent<SimThermal>();
			st.cloudPrefabs = clouds;
			thermals.Add(st);
		}
		StandIn.Step();
		var picked = thermals.Select(t => t.transform.GetChild(0).name).Distinct().ToList();
		Assert.Contains("Cloud3(Clone)", picked);
		Transform cloud = thermals[0].transform.GetChild(0);
		// 400 equals the thermal's centre height of 200 plus half its 400 height scale.
		Assert.Equal(400, cloud.position.y, 1);
		Assert.True(Vector3.Angle(view.transform.forward, cloud.forward) < 1);
		thermals[0].SendMessage("SetUpDraftSpeed", -1f);
		thermals[1].SendMessage("SetUpDraftSpeed", 2f);
		// A negative updraft tints the thermal blue and a positive one red, both at alpha 0.05.
		Assert.Equal(new Color(0, 0, 1, 0.05f), thermals[0].renderer.material.GetColor("_TintColor"));
		Assert.Equal(new Color(1, 0, 0, 0.05f), thermals[1].renderer.material.GetColor("_TintColor"));
		// A zero updraft removes the thermal by the next step.
		thermals[2].SendMessage("SetUpDraftSpeed", 0f);
		StandIn.Step();
		Assert.True(thermals[2] == null);
	}

	[Fact]
	public void TheStoredTextureLevelPicksMaterialsTexturesPartsAndExtras()
	{
		GameObject player = Fly(Heli);
		Transform model = player.transform.Find("Model");
		// At the default level 2 the fuselage, body texture and ground all use their half
		// variants, and the airbase gets one extras group.
		Assert.StartsWith("H-19_half", model.Find("Fuselage").renderer.sharedMaterial.name);
		Assert.Equal("H-19_body_half", model.GetComponent<MultiTextureResManager>().targetMaterial.mainTexture.name);
		Assert.Equal("ground_half", Object.FindObjectOfType<TextureResManager>().materials[0].mainTexture.name);
		Assert.Equal(1, Tr("AirbaseExtras").childCount);
		Transform hangars = Tr("AirbaseExtras").GetChild(0);
		Assert.NotNull(hangars.GetChild(2).GetComponent<MeshCollider>());
		// Deactivating the hangars removes the MeshCollider on their third child within 0.1 s.
		hangars.gameObject.SetActive(false);
		Do("wait 0.1");
		Assert.Null(hangars.GetChild(2).GetComponent<MeshCollider>());
		Assert.False(model.Find("HiDetail").gameObject.activeSelf);
		Assert.NotNull(model.Find("LoDetail"));
	}

	[Fact]
	public void FullAndQuarterTextureLevelsSwapPartsAndLeavingRestoresTheSharedTextures()
	{
		// body and ground are held across the second Fly, so the later checks show the same shared
		// materials taking the new level's textures.
		Transform model = Fly(Heli, 3).transform.Find("Model");
		Material body = model.GetComponent<MultiTextureResManager>().targetMaterial;
		Material ground = Object.FindObjectOfType<TextureResManager>().materials[0];
		Assert.StartsWith("H-19_quarter", model.Find("Fuselage").renderer.sharedMaterial.name);
		Assert.Equal("H-19_body", body.mainTexture.name);
		Assert.Equal("ground_quarter", ground.mainTexture.name);
		Assert.Equal(0, Tr("AirbaseExtras").childCount);
		Assert.Null(model.Find("HiDetail"));
		model = Fly(Heli, 1).transform.Find("Model");
		Assert.StartsWith("H-19_full", model.Find("Fuselage").renderer.sharedMaterial.name);
		Assert.Equal("H-19_body_full", body.mainTexture.name);
		Assert.Equal("ground_full", ground.mainTexture.name);
		Assert.Equal(1, Tr("AirbaseExtras").childCount);
		Assert.True(model.Find("HiDetail").gameObject.activeSelf);
		Assert.Null(model.Find("LoDetail"));
		// Leaving for the missions scene puts the shared textures back to H-19_body and
		// ground_quarter.
		Do("load missions");
		Assert.Equal("H-19_body", body.mainTexture.name);
		Assert.Equal("ground_quarter", ground.mainTexture.name);
	}

	[Fact]
	public void OculusHelpersSetLocalTransformsAndTheMessengerIsCleanedUpWhenItsHelperGoes()
	{
		GameObject helper = new GameObject("OVRMessenger");
		helper.AddComponent<MessengerHelper>();
		// A no-op handler under Recenter shows whether the table is kept or cleared.
		OVRMessenger.eventTable["Recenter"] = (Action)(() => { });
		Do("load menu");
		Assert.True(helper != null);
		Assert.True(OVRMessenger.eventTable.ContainsKey("Recenter"));
		// The helper survived the menu load with its entry; deactivating it empties the whole
		// event table.
		helper.SetActive(false);
		Assert.Empty(OVRMessenger.eventTable);

		GameObject rig = new GameObject("rig"), eye = new GameObject("eye"), anchor = new GameObject("anchor");
		rig.transform.position = new Vector3(10, 0, 0);
		eye.transform.parent = rig.transform;
		anchor.transform.position = new Vector3(1, 2, 3);
		anchor.transform.rotation = Quaternion.Euler(0, 90, 0);
		anchor.transform.localScale = new Vector3(2, 2, 2);
		Transform t = anchor.transform;
		// The anchor's position (1, 2, 3), 90-degree yaw and scale 2 become the eye's local
		// values, even though the eye sits under a rig at x 10.
		OVRUtils.SetLocalTransform(ref eye, ref t);
		Near(new Vector3(1, 2, 3), eye.transform.localPosition);
		Assert.Equal(90, eye.transform.localEulerAngles.y, 1);
		Near(new Vector3(2, 2, 2), eye.transform.localScale);
		// Identity clears the local transform, so the eye's world position becomes the rig's (10,
		// 0, 0).
		OVRUtils.SetLocalTransformIdentity(ref eye);
		Near(new Vector3(10, 0, 0), eye.transform.position);
		Assert.Equal(Quaternion.identity, eye.transform.localRotation);
		Near(Vector3.one, eye.transform.localScale);
	}
}
