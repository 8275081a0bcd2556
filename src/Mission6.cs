/*
 * Runs the radio dialogue for mission 6. MissionStart waits three seconds and queues a six-line
 * briefing. WaypointFinish adds exchanges for two waypoint stages, and MissionCompleted shows a
 * closing line and asks an ancestor to unlock mission 7. Every message replaces the texts field
 * with a fresh array before sending it upward, so earlier arrays are never changed once they are
 * sent.
 */
using UnityEngine;
using System.Collections;

public class Mission6 : MonoBehaviour {
	
	string[] texts;
	
	IEnumerator MissionStart () {		
		yield return new WaitForSeconds (3);
		
		texts = new string[6];
		texts[0] = "Welcome to Mission #6.";
		texts[1] = "After this Tet offensive, Vietcong troop \n withdrew into the jungles south of Saigon, \n and established a strong hold there.";
		texts[2] = "This is a chance for us to concentrate fire power \n to take down as many enemy as possible.";
		texts[3] = "So be ready to fire whatever you got.";
		texts[4] = "...........You're cleared for take-off.";
		texts[5] = "Roger. Let's go!";
		
		SendMessageUpwards("showTexts", texts);	
	}
	
	/// <summary>
	/// When MissionManager.WaypointCompleted sends this, the index is the waypoint just activated,
	/// so 1 arrives after the first waypoint is done and 2 after the second.
	/// </summary>
	private void WaypointFinish (int wayPointIndex) {
		switch(wayPointIndex){
		case 1:
			texts = new string[7];
			texts[0] = "HQ, the scout heli spots many enemy bunkers. Over!";
			texts[1] = "......................................";
			texts[2] = "Roger, you have two airforce F-100Ds circle overhead.";
			texts[3] = "We need high explosive bombs to destroy these bunkers.";
			texts[4] = "They will need you mark those bunkers with colored smokes. Over";
			texts[5] = "..................";
			texts[6] = "Roger HQ, we're holding positions. Over!";
		
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[2];
			texts[0] = "HQ, all enemy bunkers are destroyed and we're low on fuel. Over!";
			texts[1] = "Roger that. Good jobs, cleared for RTB.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		}
	}
	
	private void MissionCompleted () {
		texts = new string[1];
		texts[0] = "Mission #6 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		// MissionLoader.UnlockMission reads this number as the mission to unlock.
		SendMessageUpwards("UnlockMission", 7);
	}
	
	private void MissionFailed () {
		texts = new string[2];
		texts[0] = "Player helicopter destroyed.";
		texts[1] = "Mission failed!";
		
		SendMessageUpwards("showTexts", texts);
	}
	/// <summary>
	/// The broadcast reaches this object and its children, where a MissionManager's
	/// WaypointCompleted moves the route on.
	/// </summary>
	private void HookAttached (){
		BroadcastMessage("WaypointCompleted");
	}
	
	private void DroppedCargo () {
		BroadcastMessage("WaypointCompleted");
	}
}
