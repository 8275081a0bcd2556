/*
 * Runs mission 8, a close air support run against tanks with an AI spotter plane. Its structure is
 * the same as mission 7: a three-second delayed briefing and four waypoint stages with radio
 * lines. Stages 2 and 4 move the spotter from the first waypoint group to the second and then to
 * the third by enabling one group and retargeting the plane. A random cheer follows each destroyed
 * target. A win unlocks mission 9.
 */
using UnityEngine;
using System.Collections;

public class Mission8 : MonoBehaviour {
	
	public AI_FixedWing_Aircraft AI_BirdDog;
	public Transform AI_WP_Group_1;
	public Transform AI_WP_Group_2;
	public Transform AI_WP_Group_3;
	string[] texts;
	
	/// <summary>
	/// Groups 2 and 3 stay inactive until the matching waypoint stages switch them on.
	/// </summary>
	private void Start () {
		AI_WP_Group_1.gameObject.SetActive(true);
		AI_WP_Group_2.gameObject.SetActive(false);
		AI_WP_Group_3.gameObject.SetActive(false);
	}
	
	IEnumerator MissionStart () {		
		yield return new WaitForSeconds (3);
		
		texts = new string[7];
		texts[0] = "Welcome to Mission #8.";
		texts[1] = "Our men report contacts with NVA heavy tanks on the trail.";
		texts[2] = "They request immediate CLOSE AIR SUPPORT\nwith high explosive bombs.";
		texts[3] = "We must take those tanks out ASAP. Over!";
		texts[4] = "Your callsign is EAGLE STRIKE.\n An O-1 will help you spot targets. Over!";
		texts[5] = "For rearm and repair, park your aircraft at the refuel area.";
		texts[6] = "Roger HQ! Bombs are on the way.";
		
		SendMessageUpwards("showTexts", texts);	
	}
	
	/// <summary>
	/// The indexes follow MissionManager's count of finished waypoints: 1 after the first, up to 4
	/// after the fourth.
	/// </summary>
	private void WaypointFinish (int wayPointIndex) {
		switch(wayPointIndex){
		case 1:
			texts = new string[4];
			texts[0] = "FAC, this is EAGLE STRIKE, do you copy?";
			texts[1] = "Roger EAGLE STRIKE, keep it high and dry.\n Attack when you see my smokes. Over!";
			texts[2] = "...................";
			texts[3] = "Roger FAC, EAGLE STRIKE holding position.\n Attack when see your smokes. Over!";
		
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[3];
			texts[0] = "Nice hits, EAGLE STRIKE, you saved the day buddy.";
			texts[1] = "We have another CLOSE AIR request nearby.\nFollow me over!";
			texts[2] = "Roger FAC, I'll follow you.";
			
			SendMessageUpwards("showTexts", texts);
			
			// Group 2 replaces group 1 here, and tTarget is updated in the same step so the plane
			// aims at the group that is now active.
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(true);
			AI_WP_Group_3.gameObject.SetActive(false);
			AI_BirdDog.tTarget = AI_WP_Group_2.transform;
			break;
		case 3:
			texts = new string[3];
			texts[0] = "EAGLE, this is FAC, \nAttack when you see smoke and me in sight. Over!";
			texts[1] = "Roger FAC, got you in sight.\n Wait for smokes. Over!";
			texts[2] = "...................";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 4:
			texts = new string[2];
			texts[0] = "EAGLE STRIKE, it's FAC.\n We're done for the day. RTB, Over!";
			texts[1] = "Roger FAC, Return To Base. Over!";
			
			SendMessageUpwards("showTexts", texts);
			
			// Only the third group is left active, and the spotter is sent to it for the return
			// leg.
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(false);
			AI_WP_Group_3.gameObject.SetActive(true);
			AI_BirdDog.tTarget = AI_WP_Group_3.transform;
			break;
		}
	}
	
	private void SimDamageDestroyed (GameObject go) {
		// One of five lines is chosen with equal chance. Random.Range(1,6) with ints yields 1 to 5
		// inclusive.
		switch(Random.Range(1,6)){
		case 1:
			SendMessageUpwards("showText", "Good hits!");
			break;
		case 2:
			SendMessageUpwards("showText", "Nice job!");
			break;
		case 3:
			SendMessageUpwards("showText", "Burn, baby burn!");
			break;
		case 4:
			SendMessageUpwards("showText", "Tank destroyed!");
			break;
		case 5:
			SendMessageUpwards("showText", "Go to hell VC!");
			break;
		}
	}
	
	private void MissionCompleted () {
		texts = new string[1];
		texts[0] = "Mission #8 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		// This reaches MissionLoader.UnlockMission when the mission is parented under the loader.
		SendMessageUpwards("UnlockMission", 9);
	}
	
	private void MissionFailed () {
		texts = new string[2];
		texts[0] = "Player aircraft destroyed.";
		texts[1] = "Mission failed!";
		
		SendMessageUpwards("showTexts", texts);
	}
	private void HookAttached (){
		BroadcastMessage("WaypointCompleted");
	}
	
	private void DroppedCargo () {
		BroadcastMessage("WaypointCompleted");
	}
}
