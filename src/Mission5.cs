/*
 * Runs the radio dialogue for mission 5. After a three-second wait it sends a briefing upward to a
 * showTexts receiver such as NaviText, then sends new lines on each waypoint, success or failure
 * message. Hooking and cargo drops both count as finishing a waypoint.
 */
using UnityEngine;
using System.Collections;

public class Mission5 : MonoBehaviour {
	
	string[] texts;
	
	IEnumerator MissionStart () {		
		yield return new WaitForSeconds (3);
		
		// NaviText.showTexts adds up every element's Length, so each array is sized to exactly the
		// lines it fills and none is left null.
		texts = new string[5];
		texts[0] = "Welcome to Mission #5.";
		texts[1] = "During the Tet holiday, the Vietcong \n has captured many provinces and cities.";
		texts[2] = "They are now controlling the Saigon bridge,\n connects between Saigon and BienHoa.";
		texts[3] = "We need to take them out immediately. Over!";
		texts[4] = "Roger. Let's go!";
		
		SendMessageUpwards("showTexts", texts);	
	}
	
	/// <summary>
	/// Only indexes 1 and 2 start an exchange; any other index shows nothing.
	/// </summary>
	private void WaypointFinish (int wayPointIndex) {
		switch(wayPointIndex){
		case 1:
			texts = new string[4];
			texts[0] = "This HQ, enemy is now attacking another bridge nearby.";
			texts[1] = "Our men need your support immediately. Over!";
			texts[2] = "...................";
			texts[3] = "Roger that, we're coming in hot. Over!";
		
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[2];
			texts[0] = "HQ, the bridge is now under our control. Over!";
			texts[1] = "Roger that. Good jobs, clear for RTB.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		}
	}
	
	private void MissionCompleted () {
		texts = new string[1];
		texts[0] = "Mission #5 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		// When this mission sits under MissionLoader, its UnlockMission coroutine receives 6 and
		// stores mission 6 as unlocked.
		SendMessageUpwards("UnlockMission", 6);
	}
	
	private void MissionFailed () {
		texts = new string[2];
		texts[0] = "Player helicopter destroyed.";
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
