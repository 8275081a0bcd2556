/*
 * Runs mission 7, an escort and strike run alongside an AI spotter plane. After a three-second
 * delay it queues a briefing. It answers four waypoint stages with radio exchanges, shows a random
 * line each time a target is destroyed, and asks an ancestor to unlock mission 8 on success. Three
 * waypoint groups for the spotter are switched so that only one is active at a time. At stages 2
 * and 4 the spotter's tTarget is pointed at the newly active group.
 */
using UnityEngine;
using System.Collections;

public class Mission7 : MonoBehaviour {
	
	public AI_FixedWing_Aircraft AI_BirdDog;
	public Transform AI_WP_Group_1;
	public Transform AI_WP_Group_2;
	public Transform AI_WP_Group_3;
	
	string[] texts;
	
	/// <summary>
	/// Only group 1 starts active, so the spotter begins on the first set of waypoints.
	/// </summary>
	private void Start () {
		AI_WP_Group_1.gameObject.SetActive(true);
		AI_WP_Group_2.gameObject.SetActive(false);
		AI_WP_Group_3.gameObject.SetActive(false);
	}
	
	IEnumerator MissionStart () {		
		yield return new WaitForSeconds (3);
		
		texts = new string[5];
		texts[0] = "Welcome to Mission #7.";
		texts[1] = "Our RECON team has found many NVA trucks \nCarrying supplies for the Viet Cong along the Ho Chi Minh trail.";
		texts[2] = "We need to destroy them as many as possible. \nAn O-1 Bird Dog will mark those trucks for you with pink smokes.";
		texts[3] = "Destroy them with your 20mm cannons, rockets and bombs. Over!";
		texts[4] = "Your callsign is SANDY, and the O-1 is FAC. You're clear for takeoff!";
		
		SendMessageUpwards("showTexts", texts);	
	}
	
	/// <summary>
	/// Stages 1 and 3 only show dialogue. Stages 2 and 4 also swap the active waypoint group, from
	/// 1 to 2 and then from 2 to 3.
	/// </summary>
	private void WaypointFinish (int wayPointIndex) {
		switch(wayPointIndex){
		case 1:
			texts = new string[4];
			texts[0] = "FAC, this is SANDY, on station at target area. Over!";
			texts[1] = "Roger SANDY, hold your position until targer is marked.";
			texts[2] = "...................";
			texts[3] = "Roger";
		
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[3];
			texts[0] = "Good job SANDY, all targets destroyed.";
			texts[1] = "Let's look for more NVA vehicles.";
			texts[2] = "Roger FAC, I'll follow you.";
			
			SendMessageUpwards("showTexts", texts);
			
			// All three groups are set each time, so exactly one stays active whatever state came
			// before.
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(true);
			AI_WP_Group_3.gameObject.SetActive(false);
			// The spotter's target follows the group that was just enabled.
			AI_BirdDog.tTarget = AI_WP_Group_2.transform;
			break;
		case 3:
			texts = new string[5];
			texts[0] = "SANDY, standby. I see more NVA troop and vehicles down there.";
			texts[1] = "Roger FAC, let me know when I will go in.";
			texts[2] = "...................";
			texts[3] = "SANDY, attack as soon as you see my smoke. Copy?";
			texts[4] = "Roger FAC, attack right after your smoke.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 4:
			texts = new string[2];
			texts[0] = "SANDY, good hits. All targets destroyed. Time for going home. Over!";
			texts[1] = "Roger FAC, return to base. Over!";
			
			SendMessageUpwards("showTexts", texts);
			
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(false);
			AI_WP_Group_3.gameObject.SetActive(true);
			AI_BirdDog.tTarget = AI_WP_Group_3.transform;
			break;
		}
	}
	
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so it returns 1 to 5 and each of the five
	/// lines is equally likely.
	/// </summary>
	private void SimDamageDestroyed (GameObject go) {
		switch(Random.Range(1,6)){
		case 1:
			// A single showText line shows at once and replaces whatever line NaviText is
			// currently displaying.
			SendMessageUpwards("showText", "Good hits!");
			break;
		case 2:
			SendMessageUpwards("showText", "Nice job!");
			break;
		case 3:
			SendMessageUpwards("showText", "Burn, baby burn!");
			break;
		case 4:
			SendMessageUpwards("showText", "Vehicle destroyed!");
			break;
		case 5:
			SendMessageUpwards("showText", "Go to hell VC!");
			break;
		}
	}
	
	private void MissionCompleted () {
		texts = new string[1];
		texts[0] = "Mission #7 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		// The next mission index, 8, goes to MissionLoader.UnlockMission.
		SendMessageUpwards("UnlockMission", 8);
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
