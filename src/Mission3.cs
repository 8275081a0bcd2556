/*
 * Voices the third mission, a single sling-load trip. Its briefing appears 3 seconds after
 * MissionStart, and waypoints 1 to 4 each send radio lines upward. Hoist attach and release
 * messages are turned into WaypointCompleted broadcasts to the children. Completion unlocks
 * mission 4.
 */
using UnityEngine;
using System.Collections;

public class Mission3 : MonoBehaviour {
	
	private string[] texts;
	
	IEnumerator MissionStart(){
	
		yield return new WaitForSeconds(3);
		
		texts = new string[5];
		texts[0] = "Welcome to Mission #3.";
		texts[1] = "A Huey was down near by the firebase.";
		texts[2] = "It is still in repairable condition.";
		texts[3] = "We need you to bring it home.";
		texts[4] = "All clear, let's go!";
		
		SendMessageUpwards("showTexts",texts);
		
	}
	
	void WaypointFinish(int wayPointIndex){
		// Only indices 1 to 4 produce lines; any later index sends nothing.
		switch(wayPointIndex){
			case 1:
				texts = new string[2];
				texts[0] = "Approaching.";
				texts[1] = "Hover on top until equipment is secured.";
				SendMessageUpwards("showTexts", texts);
				break;
			case 2:
				texts = new string[2];
				texts[0] = "Sling attached and secured.";
				texts[1] = "Ready for lift off, enroute to drop zone.";
				SendMessageUpwards("showTexts", texts);
				break;
			case 3:
				texts = new string[1];
				texts[0] = "Drop equipment nearby the marker";
				SendMessageUpwards("showTexts", texts);
				break;
			case 4:
				texts = new string[1];
				texts[0] = "Equipment dropped!";
			
				SendMessageUpwards("showTexts", texts);
				break;
		}
		
	}
	
	void MissionCompleted(){
			
		texts = new string[1];
		texts[0] = "Mission #3 completed succesfully.";
				
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 4);
		
	}
	
	void MissionFailed(){
		texts = new string[2];
		texts[0] = "Player is killed!";
		texts[1] = "Mission failed!";
		SendMessageUpwards("showTexts", texts);
	}
	
	void HoistAttached(){
		// Each hoist event advances exactly one waypoint, so an attach and a release together move
		// through two waypoints.
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased(){
		BroadcastMessage("WaypointCompleted");
	}
}
