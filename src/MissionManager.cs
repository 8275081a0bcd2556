/*
 * Leads the player through wayPoints in order and shows only the current one. Each
 * WaypointCompleted hides the current waypoint, shows the next and broadcasts WaypointFinish, or
 * after the last one broadcasts MissionCompleted. PlayerDestroyed broadcasts MissionFailed
 * instead.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	
	public WayPoint[] wayPoints;
	
	public int currentWP = 0;
	
	private CameraMover uiCam;
	
	private GameObject uiControlInflightEndGame;
	
	private GameObject player;
	
	private void Start () {
		// FindGameObjectWithTag skips inactive objects, so the panel is found while it is still
		// active and then hidden.
		uiControlInflightEndGame = GameObject.FindGameObjectWithTag("uiControlInflightEndGame");
		uiControlInflightEndGame.SetActive(false);
		
		foreach(WayPoint wp in wayPoints){
			wp.gameObject.SetActive(false);
		}
		wayPoints[currentWP].gameObject.SetActive(true);
		uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>();
	}
	
	private void Update () {
		if(!player){
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	private void WaypointCompleted () {
		wayPoints[currentWP].gameObject.SetActive(false);

		currentWP ++;
		// With three waypoints, the first two completions send WaypointFinish 1 and 2, and the
		// third sends MissionCompleted.
		if(currentWP < wayPoints.Length){
			wayPoints[currentWP].gameObject.SetActive(true);
			BroadcastMessage("WaypointFinish", currentWP);	
		}else{
			if(player){
				player.BroadcastMessage("EngineOff");
			}
			
			if(uiControlInflightEndGame){
				uiControlInflightEndGame.SetActive(true);
			}
			BroadcastMessage("MissionCompleted");	
		}
	}
	
	private void PlayerDestroyed () {
		uiCam.SetCurrentPos(4);
		BroadcastMessage("MissionFailed");	
	}
	
}
