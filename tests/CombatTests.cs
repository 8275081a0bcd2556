/*
 * Plays combat through scene "main". Each test starts a mission with Fly, which stores the
 * fire-rate pref, loads an aircraft prefab and a mission number with LoadMain, and taps the start
 * panel. The test then drives the game with Do's taps and waits, or with single StandIn.Step
 * frames, and checks HUD text, component fields, object counts and the printed lines. Fly has to
 * come first, since Find, Weapon and the player tag only reach objects of the loaded scene. Move,
 * Spawn and Count act on whatever scene is loaded and keep no state of their own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	// The player's start: the front end's prefs, scene "main", the start panel tapped.
	static GameObject Fly(string aircraft, int mission)
	{
		// The pref is stored before LoadMain, so it is already in place when the scene starts. The
		// exact round counts asserted below, such as 600 falling to 597 in half a second of fire,
		// are taken with this factor of 1.
		PlayerPrefs.SetFloat(Utils.keyFireRateSlowFactor, 1);
		LoadMain(AircraftPrefabs.AircraftPath + aircraft, mission);
		Do("wait 4", "tap tapStart");
		// Returns the object carrying the player tag, which is the aircraft just loaded; tests
		// that only watch the HUD ignore it.
		return GameObject.FindGameObjectWithTag(Utils.tagPlayer);
	}

	/// <summary>
	/// The HUD weapon label reads as the weapon's name, " x " and the rounds left, for example
	/// "FFAR Rockets x 14", so each comparison checks both the selected weapon and its count.
	/// </summary>
	static string Weapon() { return Find("txtWeapon").GetComponent<TextMesh>().text; }

	/// <summary>
	/// Rotation and velocity are reset along with the position, so the aircraft arrives at the new
	/// spot level and at rest instead of carrying its old attitude and speed there. The
	/// hard-landing test relies on this to start each drop from zero speed.
	/// </summary>
	static void Move(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		go.transform.rotation = Quaternion.identity;
		go.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>
	/// Resources.Load finds the prefab by its path under a Resources folder. The instance is placed
	/// at the given point with no rotation, so its forward is world +z.
	/// </summary>
	static GameObject Spawn(string path, Vector3 at)
	{
		return (GameObject)Object.Instantiate(Resources.Load(path), at, Quaternion.identity);
	}

	/// <summary>
	/// FindObjectsOfType returns every loaded object of type T as a plain Object array. Copying it
	/// into a List gives FindAll, and each element is cast back to T for the predicate. For
	/// example, Count&lt;SimRocket&gt;(r =&gt; true) is simply the number of rockets in the scene.
	/// </summary>
	static int Count<T>(System.Predicate<T> match) where T : Object
	{
		return new List<Object>(Object.FindObjectsOfType(typeof(T))).FindAll(o => match((T)o)).Count;
	}

	// ---------- weapons ----------

	[Fact]
	public void FireFiresTheCurrentWeaponAndTheWeaponButtonCyclesIt()
	{
		Fly("heli_UH-1D_player", 1);
		// The helicopter starts with the door gun selected and 600 rounds; half a second of fire
		// spends 3 of them.
		Assert.Equal("M60D Door Gun x 600", Weapon());
		Do("tap tapFire", "wait 0.5");
		Assert.Equal("M60D Door Gun x 597", Weapon());
		Do("tap tapWeapon");
		// One tap on the weapon button steps from the door gun to the rockets. One tap on fire
		// then launches a single rocket, so the count falls by one and exactly one SimRocket
		// exists.
		Assert.Equal("FFAR Rockets x 14", Weapon());
		Do("tap tapFire");
		Assert.Equal("FFAR Rockets x 13", Weapon());
		Assert.Equal(1, Count<SimRocket>(r => true));
	}

	[Fact]
	public void AmmunitionRunsOutCyclingWrapsAndTheReloadZoneReloadsAndRepairs()
	{
		GameObject plane = Fly("plane_A-1H_player", 7);
		// Two taps from the first weapon reach the bombs; further taps give napalm and then the
		// 20mm cannons. The same two taps from the cannons reach the bombs again below, so the
		// cannons are where the cycle wraps to its start.
		Do("tap tapWeapon", "tap tapWeapon");
		Assert.Equal("Mk82 Bombs x 2", Weapon());
		// Three drops are tried with only two bombs aboard. The third finds none, the count stays
		// at 0, and only two bombs leave the plane: the ones whose parent is null.
		Do("tap tapFire", "wait 0.6", "tap tapFire", "wait 0.6", "tap tapFire", "wait 0.6");
		Assert.Equal("Mk82 Bombs x 0", Weapon());
		Assert.Equal(2, Count<SimBomb>(b => b.transform.parent == null));
		Do("tap tapWeapon");
		Assert.Equal("Mk7 Napalms x 2", Weapon());
		Do("tap tapWeapon");
		Assert.Equal("20mm Cannons x 800", Weapon());

		// The Damage message's x of 30 takes health from 100 to 70.
		plane.SendMessage("Damage", new Vector2(30, 2));
		Assert.Equal(70, plane.GetComponent<SimDamagablePart>().health);
		Move(plane, 90, 1, -230);
		// Within half a second in the reload zone the bombs are back, hung under the plane again
		// as children named Bomb(Clone), and health returns to 100.
		Do("wait 0.5", "tap tapWeapon", "tap tapWeapon");
		Assert.Equal("Mk82 Bombs x 2", Weapon());
		Assert.Equal(2, Count<SimBomb>(b => b.name == "Bomb(Clone)" && b.transform.parent != null));
		Assert.Equal(100, plane.GetComponent<SimDamagablePart>().health);
	}

	[Fact]
	public void AimCameraHandsTheDoorGunFromTheAIGunnerToThePlayer()
	{
		GameObject heli = Fly("heli_UH-1D_player", 1);
		AIGunner gunner = heli.transform.Find("DoorGunner").GetComponent<AIGunner>();
		// The tap moves the selection away from the door gun, yet the AI gunner is still enabled
		// and keeps the gun.
		Do("tap tapWeapon");
		Assert.True(gunner.enabled);
		// Two view taps and the auto tap make cameraAim the main camera. The gunner is then
		// disabled, and the weapon label is back on the door gun with its full 600 rounds, so the
		// player now holds the gun.
		Do("tap tapView", "tap tapView", "tap tapAuto", "wait 1.2");
		Assert.Equal("cameraAim", Camera.main.name);
		Assert.False(gunner.enabled);
		Assert.Equal("M60D Door Gun x 600", Weapon());
		// One more view tap leaves the aim camera, and the AI gunner is enabled again.
		Do("tap tapView", "wait 1.2");
		Assert.True(gunner.enabled);
	}

	[Fact]
	public void AGunnerPastItsLimitsIsHeldAtTheNearerEnd()
	{
		GameObject heli = Fly("heli_UH-1D_player", 1);
		AIGunner gunner = heli.transform.Find("DoorGunner").GetComponent<AIGunner>();
		Transform mark = new GameObject("Mark").transform;
		// These limits allow pitch from -30 to 10 degrees and yaw from -60 to 20.
		gunner.max_pitch_angle = 10;
		gunner.min_pitch_angle = -30;
		gunner.max_yaw_angle = 20;
		gunner.min_yaw_angle = -60;
		// 60 degrees up, then 110 degrees to the left: past the ends at 330 and 300
		Vector3[] looks = { new Vector3(-60, 0, 0), new Vector3(0, -110, 0) };
		for (int k = 0; k < 2; k++)
		{
			for (int i = 0; i < 5; i++)
			{
				// The mark is placed 100 m along the gunner's forward, turned by the look. It is
				// moved again before each of the five steps, so it keeps the same bearing from the
				// gunner as the helicopter drifts.
				mark.position = gunner.transform.position + gunner.transform.rotation * Quaternion.Euler(looks[k]) * Vector3.forward * 100;
				gunner.myTarget = mark;
				StandIn.Step();
			}
			Vector3 aim = gunner.tGun.localEulerAngles;
			// For look 0, a pitch of -60 is 30 degrees past the -30 end and 70 from the 10 end, so
			// the gun stops at -30, which localEulerAngles reports as 330. For look 1, a yaw of
			// -110 is 50 past -60 and 130 from 20, so the gun stops at -60, reported as 300.
			Assert.Equal(k == 0 ? 330 : 300, k == 0 ? aim.x : aim.y, 1f);
		}
	}

	// ---------- damage ----------

	[Fact]
	public void HitsFromTheOtherSideTakeHealthAndAPartAtZeroExplodesTurnsToRuinAndReports()
	{
		Fly("plane_A-1H_player", 7);
		GameObject truck = Find("NVA_Truck0");
		SimDamagablePart part = truck.GetComponent<SimDamagablePart>();
		// Health is 43 after the first shot and still 43 after the second, so only the side-1
		// bullet took health from the truck.
		foreach (float side in new[] { 1f, 2f })
		{
			// The bullet starts 20 m south of the truck and 1.5 m up. With no rotation, its
			// relative forward push drives it north, straight at the truck.
			GameObject bullet = Spawn("MainPrefabs/Weapons/Bullet", truck.transform.position + new Vector3(0, 1.5f, -20));
			bullet.BroadcastMessage("SetSide", side);
			bullet.rigidbody.AddRelativeForce(Vector3.forward * 4000f);
			Do("wait 0.3");
			Assert.Equal(43, part.health);
		}

		// The bomb is released 30 m straight above the truck. Three seconds later the truck object
		// is gone and three ruins stand in the scene.
		GameObject bomb = Spawn("MainPrefabs/Weapons/Bomb", truck.transform.position + new Vector3(0, 30, 0));
		bomb.SendMessage("Fire");
		Do("wait 3", "screen");
		Assert.True(truck == null);
		Assert.Equal(3, Count<Transform>(t => t.name == "ruin_vehicle(Clone)"));
		// three trucks, each hit on its hull and its aim spot, and the bomb's own blast
		Assert.Equal(4, Count<Transform>(t => t.name == "Explosion(Clone)"));
		string[] remarks = { "GUI Label: Good hits!", "GUI Label: Nice job!", "GUI Label: Burn, baby burn!", "GUI Label: Vehicle destroyed!", "GUI Label: Go to hell VC!" };
		// Any one of the five remarks among the printed lines passes, so the check does not depend
		// on which remark is shown.
		Assert.Contains(printed, l => System.Array.IndexOf(remarks, l) >= 0);
	}

	[Fact]
	public void AHardLandingAboveTheImpactSpeedDestroysThePlayerAndFailsTheMission()
	{
		GameObject heli = Fly("heli_UH-1D_player", 1);
		SimDamagablePart part = heli.GetComponent<SimDamagablePart>();
		// From 2 m up the helicopter settles with health still 100. From 40 m it hits the ground
		// fast enough to be destroyed with health 0.
		Move(heli, 0, 2, -450);
		Do("wait 1.5");
		Assert.Equal(100, part.health);

		Move(heli, 0, 40, -450);
		Do("wait 3.5", "screen");
		Assert.True(part.isDestroyed);
		Assert.Equal(0, part.health);
		// Failure moves the UI camera's CameraMover to index 4, and the printed button list offers
		// tapRestartGame.
		Assert.Equal(4, Find("UICamera").GetComponent<CameraMover>().currentIndex);
		Assert.Contains(printed, l => l.StartsWith("Buttons:") && l.Contains("tapRestartGame"));
	}

	[Fact]
	public void HeavyDamageSetsTheHelicopterOnFireAndFailsItsRotorOrItsEngine()
	{
		Fly("heli_UH-1D_player", 1);
		bool rotor = false, engine = false;
		// Each try spawns a fresh H-19 and damages it, and exactly one of rotor or engine fails
		// per copy. The loop stops once both kinds have been seen, trying at most 12 copies, which
		// is how a choice that varies between copies gets covered.
		for (int i = 0; i < 12 && !(rotor && engine); i++)
		{
			// Copies stand 40 m apart along x from 600, so none touches another. The player tag is
			// taken off, so the flown helicopter stays the only tagged player.
			GameObject heli = Spawn(AircraftPrefabs.AircraftPath + "heli_H-19_player", new Vector3(600 + 40 * i, 1, -450));
			heli.tag = "Untagged";
			Do("wait 0.1");
			// 85 damage from 100 would leave 15, and the check below wants less than 15. So the
			// helicopter keeps losing health after the hit, and a SmokeTrail(Clone) child shows it
			// on fire.
			heli.SendMessage("Damage", new Vector2(85, 2));
			Do("wait 0.1");
			bool rotorFailed = heli.GetComponentInChildren<SimHeliRotor>().isRotorFailed;
			bool engineFailed = !heli.GetComponentInChildren<SimTurbineEngine>().engineON;
			Assert.True(rotorFailed != engineFailed);
			Assert.True(heli.GetComponent<SimDamagablePart>().health < 15);
			Assert.NotNull(heli.transform.Find("SmokeTrail(Clone)"));
			rotor |= rotorFailed;
			engine |= engineFailed;
		}
		Assert.True(rotor && engine);
	}

	[Fact]
	public void HeavyDamageFailsOneWingTheEngineOrTheElevatorsOfAPlane()
	{
		Fly("plane_A-1H_player", 7);
		for (int i = 0; i < 3; i++)
		{
			GameObject plane = Spawn(AircraftPrefabs.AircraftPath + "plane_A-1H_player", new Vector3(600 + 40 * i, 2, -450));
			plane.tag = "Untagged";
			Do("wait 0.1");
			// 96 damage must fail exactly one of the left wing, right wing, left elevator or
			// engine. A wing or the elevator counts as failed when its object is inactive, and the
			// engine when engineON is false.
			plane.SendMessage("Damage", new Vector2(96, 2));
			Do("wait 0.1");
			Transform t = plane.transform;
			int failures = 0;
			foreach (string part in new[] { "Wings/WingL", "Wings/WingR", "Tail/ElevatorL" })
				if (!t.Find(part).gameObject.activeSelf) failures++;
			if (!t.Find("Engine").GetComponent<SimTurbineEngine>().engineON) failures++;
			Assert.Equal(1, failures);
		}
	}

	// ---------- AI ----------

	[Fact]
	public void EscortFollowsThePlayerAndEnemyGunnersWakeAndFireWhenItEntersTheirArea()
	{
		GameObject heli = Fly("heli_UH-1D_player", 1);
		GameObject traffic = Find("Traffic_C123");
		float trafficX = traffic.transform.position.x;
		// Within a second the escort follows the player, VC_Gun1 is not found yet, and
		// Traffic_C123 has moved more than 10 m along x.
		Do("wait 1");
		Assert.Equal(heli.transform, Find("UH-1B_Escort").GetComponent<AI_FixedWing_Aircraft>().tTarget);
		Assert.Null(Find("VC_Gun1"));
		Assert.True(traffic.transform.position.x > trafficX + 10);

		// Moving the helicopter to x 400, z 900 enters the gunners' area. VC_Gun1 is found 0.2 s
		// later, and within 5 s more the helicopter's health has dropped below 100.
		Move(heli, 400, 0.5f, 900);
		Do("wait 0.2");
		Assert.NotNull(Find("VC_Gun1"));
		Do("wait 5");
		Assert.True(heli.GetComponent<SimDamagablePart>().health < 100);
	}

	[Fact]
	public void GunnersAndBombersPickTheNearestTargetInRangeByTag()
	{
		GameObject heli = Fly("heli_UH-1D_player", 6);
		AIGunner gunner = heli.transform.Find("DoorGunner").GetComponent<AIGunner>();
		// At the mission start nothing is within the door gunner's range, so it has no target.
		Do("wait 3");
		Assert.Null(gunner.myTarget);

		Move(heli, -60, 0.5f, 900);
		Do("wait 6");
		Transform bunker = Find("Bunker0").transform;
		// Either the bunker or one of its children counts, so the gunner may take the bunker's own
		// object or a part of it.
		Assert.True(gunner.myTarget == bunker || gunner.myTarget.parent == bunker);
		// the nearest smoke wins over nearer zones without the tag
		Assert.Equal(bunker.Find("Smoke"), Find("F-100D_0").GetComponent<AI_Bomber>().myTarget);
		Assert.Equal(bunker.Find("Smoke"), Find("F-100D_1").GetComponent<AI_Bomber>().myTarget);

		// A bullet lives over several frames, so counting the bullets found at each step would
		// count it again. The set of instance IDs counts each side-1 bullet once, and 5 to 11 are
		// expected over 60 steps.
		var shots = new HashSet<int>();
		for (int i = 0; i < 60; i++)
		{
			StandIn.Step();
			foreach (SimBullet b in Object.FindObjectsOfType(typeof(SimBullet))) if (b.mySide == 1) shots.Add(b.GetInstanceID());
		}
		Assert.InRange(shots.Count, 5, 11);
	}

	[Fact]
	public void AITrackingSpeedFollowsTheThreeDDistanceToItsTarget()
	{
		Fly("heli_UH-1D_player", 1);
		AI_FixedWing_Aircraft escort = Find("UH-1B_Escort").GetComponent<AI_FixedWing_Aircraft>();
		Transform mark = new GameObject("Mark").transform;
		// Raised 100 m, the escort gets its mark 200 m ahead for three frames, then 20 m straight
		// above for three. Straight above, the flat distance is zero but the 3D distance is 20 m,
		// and that distance picks the tracking speed.
		escort.transform.position += Vector3.up * 100;
		escort.tTarget = mark;
		// Each speed goes into a list checked with Contains, so a value needs to appear on any one
		// of the three frames rather than on a given frame.
		var far = new List<float>();
		var near = new List<float>();
		for (int i = 0; i < 6; i++)
		{
			mark.position = escort.transform.position + (i < 3 ? new Vector3(0, 0, 200) : new Vector3(0, 20, 0));
			StandIn.Step();
			(i < 3 ? far : near).Add(escort.targetFwdSpeed);
		}
		Assert.Contains(escort.maxFwdSpeed, far);
		Assert.DoesNotContain(escort.targetTrackingSpd, far);
		Assert.Contains(escort.targetTrackingSpd, near);
		Assert.DoesNotContain(escort.maxFwdSpeed, near);

		// a follow tag left blank, as the inspector keeps it, follows nothing: a far target sets no speed
		escort.followThis_GO_Tag = "";
		// Presetting the tracking speed makes any change visible, since a far mark would otherwise
		// raise the speed to maxFwdSpeed.
		escort.targetFwdSpeed = escort.targetTrackingSpd;
		mark.position = escort.transform.position + new Vector3(0, 0, 200);
		Do("wait 1.1");
		Assert.Equal(escort.targetTrackingSpd, escort.targetFwdSpeed);
	}

	[Fact]
	public void AIWaypointWithoutAUserServesAircraftByTagAndLayer()
	{
		GameObject heli = Fly("heli_UH-1D_player", 1);
		GameObject escort = Find("UH-1B_Escort");
		// The decoy carries the AI tag but keeps a new object's default layer. Its kinematic body
		// and collider let the waypoint triggers register it as they would an aircraft.
		GameObject decoy = new GameObject("Decoy");
		decoy.tag = "AI";
		decoy.transform.position = new Vector3(300, 50, 300);
		decoy.AddComponent<Rigidbody>().isKinematic = true;
		decoy.AddComponent<SphereCollider>();
		var wps = new List<AI_Waypoint>();
		// One waypoint is centred on each of the escort, the player and the decoy. Each is a 15 m
		// trigger sphere on the Zone layer, with the escort's layer as its user layer and an
		// inactive next waypoint that shows whether it fired.
		foreach (GameObject user in new[] { escort, heli, decoy })
		{
			GameObject go = new GameObject("TestWP");
			go.layer = AircraftPrefabs.Zone;
			go.transform.position = user.transform.position;
			SphereCollider s = go.AddComponent<SphereCollider>();
			s.radius = 15;
			s.isTrigger = true;
			AI_Waypoint wp = go.AddComponent<AI_Waypoint>();
			wp.userLayer = escort.layer;
			wp.nextWP = new GameObject("Next").transform;
			wp.nextWP.gameObject.SetActive(false);
			wps.Add(wp);
		}
		Do("wait 0.1");
		// Nothing mentioning AI_Waypoint is logged. Only the escort's waypoint fires: its next
		// waypoint is active and becomes the escort's target, while the player's and the decoy's
		// stay inactive.
		Assert.False(Logged("AI_Waypoint"));
		Assert.True(wps[0].nextWP.gameObject.activeSelf);
		Assert.Equal(wps[0].nextWP, escort.GetComponent<AI_FixedWing_Aircraft>().tTarget);
		Assert.False(wps[1].nextWP.gameObject.activeSelf);
		Assert.False(wps[2].nextWP.gameObject.activeSelf);
	}
}
