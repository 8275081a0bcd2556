/*
 * Voices the fourth mission, a river patrol. A second gunship is hidden at Start and activated at
 * waypoint 2. Waypoints 1 to 4 and the completion and failure events send radio lines upward, and
 * completion unlocks mission 5. This script answers HookAttached and DroppedCargo rather than the
 * hoist message names, and both broadcast WaypointCompleted to the children.
 */
using UnityEngine;
using System.Collections;

public class Mission4 : MonoBehaviour {
	
	public GameObject secondGunship;
	private string[] texts;
	
	void Start(){
		// secondGunship must be assigned, because Start hides it before the mission begins.
		secondGunship.SetActive(false);
	}
	
	IEnumerator MissionStart(){
		yield return new WaitForSeconds(3);
		texts = new string[7];
		texts[0] = "Welcome to Mission #4.";
		texts[1] = "We will patrol up and down the river.";
		texts[2] = "VCs usually use this river for transporting weapons into Saigon";
		texts[3] = "Be aware of civillian traffics as well. ";
		texts[4] = "We don't want to kill innocent people.";
		texts[5] = "Only attack hostile boats.";
		texts[6] = "All clear, let's go!";
		
		SendMessageUpwards("showTexts",texts);
		
	}
	
	void WaypointFinish(int wayPointIndex){
		
		// Only indices 1 to 4 produce lines; any later index sends nothing.
		switch(wayPointIndex){
			case 1:
				texts = new string[4];
				texts[0] = "Turn for the next waypoint.";
				texts[1] = "Not much boat traffics today...........";
				texts[2] = "Wait a minute, I spot some right ahead,";
				texts[3] = "Let's check them out.";
				SendMessageUpwards("showTexts", texts);
				break;
				
			case 2:
				// The gunship is activated before its radio lines are sent, so it appears as they
				// are announced.
				secondGunship.SetActive(true);
				
				texts = new string[10];
				texts[0] =  "HQ, We're reporting heavy enemy contact.";
				texts[1] =  "Look like they're preparing for something.";
				texts[2] = "......................................";
				texts[3] = "This is HQ, we've got report from the ARVN.";
				texts[4] = "VCs captured a village close to your position last night.";
				texts[5] = "Local ARVN is now requesting for Close-Air-Support. Over!";
				texts[6] = "..................";
				texts[7] = "Roger HQ, we're heading for the village right now, Over.";
				texts[8] = "..................";
				texts[9] = "We send another Huey Gunship to help you guys out, Over!";
				
				SendMessageUpwards("showTexts", texts);
				break;
				
			case 3:
				texts = new string[1];
				texts[0] = "Approaching target, arrive in 30 seconds.";
				
				SendMessageUpwards("showTexts", texts);
				break;
				
			case 4:
				// Eleven lines are sent in one array, including the dotted pause lines.
				texts = new string[11];
				texts[0] = "Enemy withdrawing into the jungle.";
				texts[1] = "Let's chase them up.";
				texts[2] = "......................";	
				texts[3] = "......................";
				texts[4] = "This HQ, the situation is in control now.";
				texts[5] = "Return to base. Over!";
				texts[6] = "......................";
				texts[7] = "Roger HQ, we're continue receiving fires. Over!";
				texts[8] = "......................";
				texts[9] = "You're cleared to engage enemy on the way home. Over!";
				texts[10] = "Roger!";
				
				SendMessageUpwards("showTexts", texts);
				break;
			
			
		}
		
	}
	
	void MissionCompleted(){
		
		texts = new string[1];
		texts[0] = "Mission #4 completed succesfully.";
				
		SendMessageUpwards("showTexts", texts);
		
		// Mission 5 is unlocked with no demo-mode check.
		SendMessageUpwards("UnlockMission", 5);
	}
	
	void MissionFailed(){
		texts = new string[2];
		texts[0] = "Player helicopter destroyed.";
		texts[1] = "Mission failed!";
		SendMessageUpwards("showTexts", texts);
	}
	
	void HookAttached(){
		// A hook attach counts as one completed waypoint.
		BroadcastMessage("WaypointCompleted");
	}
	
	void DroppedCargo(){
		// Dropping cargo also completes one waypoint.
		BroadcastMessage("WaypointCompleted");
	}
}
