/*
 * Voices the first mission. It answers messages sent by name, including MissionStart,
 * WaypointFinish, completion, failure and troop loading events. Each answer sends a new array of
 * radio lines upward through showTexts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission1 : MonoBehaviour {
	
	private string[] texts;
	
	IEnumerator MissionStart(){
		// The briefing waits 3 seconds after MissionStart before it is shown.
		yield return new WaitForSeconds(3);
		texts = new string[8];
		texts[0] = "This HQ, welcome to your first mission.";
		texts[1] = "Our convoy was attacked by the VCs.\nThey are requesting for reinforcement.";
		texts[2] = "Follow the red arrow to the carrier.\nPick and bring more grunts into the battle.";
		texts[3] = "Watch out for enemy fires. ";
		texts[4] = "An UH-1B Gunship will follow you for protection.";
		texts[5] = "Keep an eye on him and also the traffics as well. Over";
		texts[6] = ".................";
		texts[7] = "Roger! let's go!";
		
		SendMessageUpwards("showTexts",texts);
		
	}
	
	void WaypointFinish(int wayPointIndex){
		
		// Only waypoint indices 1 and 2 produce lines; any other index sends nothing.
		switch(wayPointIndex){
			case 1:
				texts = new string[4];
				texts[0] = "Touched down.";
				texts[1] = "Loading troop.";
				texts[2] = "Be aware of heavy load.";
				texts[3] = "We don't want to be shot down in this area.";
				
				SendMessageUpwards("showTexts", texts);
				break;
				
			case 2:
				texts = new string[2];
				texts[0] = "Touch downed on Landing Zone.";
				texts[1] = "Troop deployed. Clear for Return To Base.";
				
				SendMessageUpwards("showTexts", texts);
				break;
			
			
		}
		
	}
	
	void MissionCompleted(){
		
		texts = new string[1];
		texts[0] = "Mission #1 completed.";
				
		
				SendMessageUpwards("showTexts", texts);
				
		// GetInt returns 0 when the key is absent, so mission 2 is unlocked unless demo mode is
		// stored as a non-zero value.
		if(PlayerPrefs.GetInt(Utils.keyDemoMode) == 0){
			SendMessageUpwards("UnlockMission", 2);
		}
		
	}
	
	void MissionFailed(){
		texts = new string[2];
		texts[0] = "Player is killed.";
		texts[1] = "Mission failed!";
		SendMessageUpwards("showTexts", texts);
	}
	
	
	void TransportableFulled(){
		// A new array is created for each message, so an array already sent upward is never
		// overwritten.
		texts = new string[2];
		texts[0] = "Troop on board.";
		texts[1] = "Now head to the LZ.";
		SendMessageUpwards("showTexts", texts);
	}
	
	void TransportableEmptied(){
		texts = new string[2];
		texts[0] = "Troop unloaded.";
		texts[1] = "Fly home baby!";
		SendMessageUpwards("showTexts", texts);
	}
	
}
