using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	// Hears the radio beside NaviText: every text that reaches the flight environment.
	class Radio : MonoBehaviour
	{
		public readonly List<string> heard = new List<string>();
		void showTexts(string[] texts) { heard.AddRange(texts); }
		void showText(string text) { heard.Add(text); }
	}

	Radio radio;
	MissionManager manager;
	GameObject player;

	// The player's start: the front end's prefs, scene "main", the start panel tapped.
	GameObject Fly(string aircraft, int mission)
	{
		LoadMain(AircraftPrefabs.AircraftPath + aircraft, mission);
		Do("wait 4");
		radio = GameObject.FindGameObjectWithTag("FlightEnvironment").AddComponent<Radio>();
		manager = Find("Mission" + mission + "(Clone)").GetComponent<MissionManager>();
		Do("tap tapStart");
		return player = GameObject.FindGameObjectWithTag(Utils.tagPlayer);
	}

	// The player's aircraft put down (or held, when kinematic) at a place, as if flown there.
	void MoveTo(float x, float y, float z)
	{
		player.transform.position = new Vector3(x, y, z);
		player.transform.rotation = Quaternion.identity;
		player.rigidbody.velocity = Vector3.zero;
		StandIn.Step();
	}

	static void Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += StandIn.FrameTime) StandIn.Step();
		Assert.True(done());
	}

	bool Heard(string text) { return radio.heard.Contains(text); }

	// What a bullet of the given side sends to what it hits.
	static void Hit(GameObject go, float damage, float side) { go.SendMessage("Damage", new Vector2(damage, side)); }

	static bool Shown(string tag) { return GameObject.FindGameObjectWithTag(tag) != null; }

	// ---------- missions ----------

	[Fact]
	public void MissionOneLiftsTheTroopsToTheLandingZoneAndHomeThenCompletesAndUnlocksMissionTwo()
	{
		Fly("heli_H-19_player", 1);
		SimTransportable cabin = player.GetComponentInChildren<SimTransportable>();
		Assert.True(player.GetComponentInChildren<SimTurbineEngine>().engineON);
		Assert.False(Shown("uiControlInflightEndGame"));

		MoveTo(-303, 1, 305);
		Until(() => manager.currentWP == 1, 10);
		Assert.Equal(0, cabin.availableSeat);
		Assert.True(Heard("Troop on board.") && Heard("Touched down."));
		Assert.True(Heard("This HQ, welcome to your first mission."));

		// out of the landing zone and in again while the troops wait to get out: they get out once
		MoveTo(400, 1, 900);
		Do("wait 1");
		MoveTo(400, 1, 800);
		MoveTo(400, 1, 900);
		Until(() => manager.currentWP == 2, 12);
		Do("wait 2");
		Assert.Equal(6, Find("DeployZone").transform.childCount);
		Assert.Equal(6, cabin.availableSeat);
		Assert.True(Heard("Troop unloaded.") && Heard("Troop deployed. Clear for Return To Base."));
		Assert.Single(radio.heard, "Troop unloaded.");

		// over the base it is not home yet: the engine stays on until the helicopter is down
		MoveTo(90, 10, -230);
		Do("wait 0.3");
		Assert.Equal(2, manager.currentWP);
		MoveTo(90, 1, -230);
		Do("wait 1.2", "screen");
		Assert.Equal(3, manager.currentWP);
		Assert.False(player.GetComponentInChildren<SimTurbineEngine>().engineON);
		Assert.True(Shown("uiControlInflightEndGame"));
		Assert.True(Heard("Mission #1 completed."));
		Assert.Contains("GUI Label: Unlocked Mission #2", printed);
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyMissionLock + 2, 1));
	}

	// ---------- sling load ----------

	[Fact]
	public void TheHookPulledToTheCargoCarriesItToTheDropOffZoneReleasesItAndCannotRehookFor30s()
	{
		Fly("heli_H-19_player", 2);
		player.rigidbody.isKinematic = true;
		GameObject cargo = Find("Howitzer");
		HoistAttacher sling = cargo.GetComponent<HoistAttacher>();
		Transform hook = player.transform.Find("Hoist");

		MoveTo(-296, 30, 200);
		Do("wait 0.5");
		Assert.Equal(1, manager.currentWP);
		Assert.True(Heard("Hover on top until equipment is secured."));
		// hovering beside the cargo: the hook hangs clear of it until the attractor pulls it over
		MoveTo(-296, 7, 200);
		Until(() => sling.hoistStatus == HoistAttacher.HoistStatus.Attached, 3);
		Assert.True(hook.position.x < -296.5f);
		Assert.Equal(2, manager.currentWP);
		Assert.True(Heard("Sling attached and secured."));
		Do("wait 0.1");
		Assert.True(sling.lineRenderer.enabled);
		Assert.Equal(cargo.transform.position, sling.lineRenderer.GetPosition(0));
		Assert.Equal(hook.position, sling.lineRenderer.GetPosition(1));

		MoveTo(600, 7, 700);
		float arrived = Time.time;
		Do("wait 0.5");
		Assert.Equal(3, manager.currentWP);
		Assert.True(Vector3.Distance(cargo.transform.position, player.transform.position) < 15);
		Until(() => cargo.GetComponent<SpringJoint>() == null, 3.5f);
		Assert.InRange(Time.time - arrived, 2.9f, 3.2f);
		Assert.True(Heard("Load release in: 3") && Heard("Load release in: 2") && Heard("Load release in: 1"));
		Do("wait 0.1");
		Assert.False(sling.lineRenderer.enabled);
		Assert.Equal(4, manager.currentWP);
		Assert.True(Heard("Fly back to the pickup location for another one."));

		// the hook lifted off the cargo and put back on it just before the 30 s are up, and after
		Vector3 c = cargo.transform.position;
		Do("wait 29");
		MoveTo(c.x, 30, c.z);
		MoveTo(c.x, c.y + 6, c.z);
		Do("wait 0.3");
		Assert.Null(cargo.GetComponent<SpringJoint>());
		Do("wait 0.6");
		MoveTo(c.x, 30, c.z);
		MoveTo(c.x, c.y + 6, c.z);
		Do("wait 0.3");
		Assert.NotNull(cargo.GetComponent<SpringJoint>());
	}

	// ---------- rules: waypoint modes, failure, mission 4, missions 7 and 8 ----------

	[Fact]
	public void OnlyTheCurrentWaypointCountsAndATroopWaypointWaitsForItsOwnLoadState()
	{
		Fly("heli_H-19_player", 1);
		// home (a later reach waypoint) first, then the landing zone with an empty cabin
		MoveTo(90, 1, -230);
		Do("wait 0.5");
		MoveTo(400, 1, 900);
		Do("wait 4");
		Assert.True(Heard("Troop unloaded."));
		Assert.Equal(0, manager.currentWP);
		Assert.False(Heard("Touched down."));
	}

	[Fact]
	public void MissionFourWaitsForEveryBoatThenTheSecondGunshipJoinsAndTheVillageSendsBoatsTwoAtATime()
	{
		Fly("heli_H-19_player", 4);
		GameObject gunship = Find("Mission4(Clone)").GetComponent<Mission4>().secondGunship;
		Assert.False(gunship.activeSelf);
		MoveTo(-300, 1, 600);
		Do("wait 0.2");
		Assert.Equal(1, manager.currentWP);

		Hit(Find("VC_Boat1"), 40, 1);
		Hit(Find("VC_Boat2"), 40, 1);
		Do("wait 1.2");
		Assert.Equal(1, manager.currentWP);
		Assert.False(gunship.activeSelf);
		Hit(Find("VC_Boat3"), 40, 1);
		Do("wait 1.2");
		Assert.Equal(2, manager.currentWP);
		Assert.True(gunship.activeSelf);
		Assert.True(Heard("We send another Huey Gunship to help you guys out, Over!"));
		Do("wait 1");
		Assert.Equal(player.transform, gunship.GetComponent<AI_FixedWing_Aircraft>().tTarget);

		MoveTo(600, 1, 1000);
		Do("wait 0.2");
		Assert.Equal(3, manager.currentWP);
		AI_Boss boss = Find("VC_Boats").GetComponent<AI_Boss>();
		// out of the village guns' reach, still within the spawner's distance
		MoveTo(0, 1, 600);
		Do("wait 10.5");
		Assert.Equal(2, boss.counter);
		Assert.Equal(2, boss.AI_instances.Count);
		Hit(boss.AI_instances[0], 40, 1);
		Do("wait 5");
		Assert.Equal(3, boss.counter);
		Assert.Equal(2, boss.AI_instances.Count);
	}

	[Fact]
	public void MissionSevensSpotterLeadsThroughItsGroupsAsTheTrucksFallWithARemarkForEachKill()
	{
		Fly("plane_A-1H_player", 7);
		Mission7 m = Find("Mission7(Clone)").GetComponent<Mission7>();
		Assert.True(m.AI_WP_Group_1.gameObject.activeSelf && !m.AI_WP_Group_2.gameObject.activeSelf);
		Assert.Equal(m.AI_WP_Group_1, m.AI_BirdDog.tTarget);
		string[] remarks = { "Good hits!", "Nice job!", "Burn, baby burn!", "Vehicle destroyed!", "Go to hell VC!" };

		// the spotter at its first group's loop: the smoke marks the trucks
		GameObject smoke = m.AI_WP_Group_1.Find("AI_WP_Group_1_Marker/Smoke").gameObject;
		Assert.False(smoke.activeSelf);
		m.AI_BirdDog.transform.position = m.AI_WP_Group_1.Find("AI_WP_Group_1_1").position;
		Do("wait 0.2");
		Assert.True(smoke.activeSelf);

		MoveTo(0, 2, 1210);
		Do("wait 0.2");
		Assert.Equal(1, manager.currentWP);
		for (int i = 0; i < 3; i++) Hit(Find("NVA_Truck" + i), 50, 1);
		Do("wait 1.2");
		Assert.Equal(2, manager.currentWP);
		Assert.False(m.AI_WP_Group_1.gameObject.activeSelf);
		Assert.True(m.AI_WP_Group_2.gameObject.activeSelf);
		Assert.Equal(m.AI_WP_Group_2, m.AI_BirdDog.tTarget);

		MoveTo(1790, 2, 2110);
		Do("wait 0.2");
		Assert.Equal(3, manager.currentWP);
		for (int i = 0; i < 4; i++) Hit(Find("NVA_Truck_B" + i), 50, 1);
		Do("wait 1.2");
		Assert.Equal(4, manager.currentWP);
		Assert.True(m.AI_WP_Group_3.gameObject.activeSelf && !m.AI_WP_Group_2.gameObject.activeSelf);
		Assert.Equal(m.AI_WP_Group_3, m.AI_BirdDog.tTarget);
		Assert.Equal(7, radio.heard.FindAll(t => Array.IndexOf(remarks, t) >= 0).Count);
		Assert.True(Heard("Roger FAC, return to base. Over!"));
	}

	[Fact]
	public void ThePlayerShotDownFailsTheMissionAndItCompletesNothing()
	{
		Fly("plane_A-1H_player", 8);
		Hit(player, 60, 2);
		Hit(player, 60, 2);
		Do("wait 0.5");
		Assert.True(Heard("Player aircraft destroyed.") && Heard("Mission failed!"));
		Assert.Equal(4, Find("UICamera").GetComponent<CameraMover>().currentIndex);
		Assert.False(Shown("uiControlInflightEndGame"));
		Assert.False(PlayerPrefs.HasKey(Utils.keyMissionLock + 9));
	}

	[Fact]
	public void ARadioQueueThatCutsIntoTheBriefingStartsAtItsFirstLine()
	{
		Fly("heli_H-19_player", 1);
		Until(() => StandIn.GUIItems.Exists(i => i.Contains("This HQ")), 25);
		Hit(player, 200, 2);
		// the briefing's line runs out first; then the failure's first line shows
		Until(() => StandIn.GUIItems.Exists(i => i.Contains("Player is killed.") || i.Contains("Mission failed!")), 45);
		Assert.Contains(StandIn.GUIItems, i => i.Contains("Player is killed."));
	}
}
