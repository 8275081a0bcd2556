/*
 * Voices the second mission, a sling-load mission with two trips. Waypoints 1 to 4 cover the first
 * trip and 5 to 8 the second, and each pair shares its lines. Each hoist attach or release message
 * is turned into a WaypointCompleted broadcast to the children, which advances the waypoint.
 * Completion unlocks mission 3 without any demo-mode check.
 */
using UnityEngine;
using System.Collections;

public class Mission2 : MonoBehaviour {
	
	private string[] texts;
	
	IEnumerator MissionStart(){
	
		yield return new WaitForSeconds(3);
		
		texts = new string[5];
		texts[0] = "Welcome to Mission #2.";
		texts[1] = "We are building a new firebase North of BienHoa.";
		texts[2] = "They need us to sling a heavy howitzer and a truck in.";
		texts[3] = "Our first waypoint is the pickup location.";
		texts[4] = "Let's rock baby!";
		
		SendMessageUpwards("showTexts",texts);
		
	}
	
	void WaypointFinish(int wayPointIndex){
			
		// Index n and index n + 4 show the same lines, except that index 8 ends with the
		// return-to-base line.
		switch(wayPointIndex){
			case 1:
			case 5:
				texts = new string[2];
				texts[0] = "Approaching.";
				texts[1] = "Hover on top until equipment is secured.";
				SendMessageUpwards("showTexts", texts);
				break;
			case 2:
			case 6:
				texts = new string[2];
				texts[0] = "Sling attached and secured.";
				texts[1] = "Ready for lift off, enroute to drop zone.";
				SendMessageUpwards("showTexts", texts);
				break;
			case 3:
			case 7:
				texts = new string[1];
				texts[0] = "Drop equipment nearby the marker";
				SendMessageUpwards("showTexts", texts);
				break;
			case 4:
			case 8:
				texts = new string[2];
				texts[0] = "Equipment dropped!";
			
				if(wayPointIndex == 8){
					texts[1] = "We're done. Return to base.";
				}else{
					texts[1] = "Fly back to the pickup location for another one.";
				}
				
				SendMessageUpwards("showTexts", texts);
				break;
		}
		
	}
	
	void MissionCompleted(){
			
		texts = new string[1];
		texts[0] = "Mission #2 completed succesfully.";
				
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 3);
		
	}
	
	void MissionFailed(){
		texts = new string[2];
		texts[0] = "Player is killed!";
		texts[1] = "Mission failed!";
		SendMessageUpwards("showTexts", texts);
	}
	
	void HoistAttached(){
		// Attaching the hoist completes the pickup waypoint.
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased(){
		// Releasing the load completes the drop waypoint in the same way.
		BroadcastMessage("WaypointCompleted");
	}
	
}
