/*
 * Handles taps during flight. A tap can start the launcher, pause the game, or toggle
 * stabilization on the Player. While the time scale is zero, OnGUI draws Resume and End Game
 * buttons sized by screen width, and those buttons restore time and audio. The chat button appears
 * once Photon is connected.
 */
using UnityEngine;
using System.Collections;

public class InFlightPanelScript : MonoBehaviour {
	
	public Font lowResFont;
	public Font hiResFont;
	
	public GameObject FlightEnvironmentObject;
	
	public CameraMover cameraMover;
	public SimWinchLaunch winchLauncher;
	public GameObject ReadyForTakeoff;
	public GameObject RaceStart;
	public GameObject tapChat;
	public CameraManager camManager;
	
	public bool isPaused = false;
	
	private GameObject player;
	public bool autoPilotOn = false;
	
	private Font prevFont;
	
	void Start () {
		tapChat.SetActive(false);
	}
	
	/// <summary>
	/// TouchTap is a coroutine so that pausing can wait for the camera move.
	/// </summary>
	IEnumerator TouchTap(string source){
		
		if(source == "tapReadyForTakeoff"){
			ReadyForTakeoff.SetActive(false);	
			FlightEnvironmentObject.BroadcastMessage("StartLauncher");
		}
		
		if(source == "tapPause"){
			cameraMover.SetCurrentPos(2);
			// WaitForSeconds uses scaled time, so this wait must finish before timeScale is set to
			// zero, or it would never end.
			yield return new WaitForSeconds(0.25f);
			
			Time.timeScale = 0.0f;
			AudioListener.pause = true;
			FlightEnvironmentObject.BroadcastMessage("GamePause");
			
		}
		
		if(source == "tapAuto"){
			
			// The player is looked up once and then cached. If nothing is tagged Player, the flag
			// and the on-screen text still toggle.
			if(player == null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			
			if(autoPilotOn){
				//autopilot on
				if(player){
					player.BroadcastMessage("StabilizationDeactivate");
				}
				
				autoPilotOn = false;
				FlightEnvironmentObject.BroadcastMessage("showText", "Auto Pilot OFF");
			}else{
				//autopilot off
				if(player){
					player.BroadcastMessage("StabilizationActivate");
				}
				
				autoPilotOn = true;
				FlightEnvironmentObject.BroadcastMessage("showText", "Auto Pilot ON");
			}
			
			
		}
		
		yield return new WaitForSeconds(0.0f);
		
	}
	
	void Update(){
		// The chat button is switched on once a connection exists, and nothing here hides it
		// again.
		if(!tapChat.activeSelf && PhotonNetwork.connected){
			tapChat.SetActive(true);
		}
	}
	
	void OnGUI () {
		// The menu depends on timeScale being zero, not on isPaused, so anything that sets the
		// time scale to zero also shows it.
		if(Time.timeScale == 0.0f){
		
			// The skin font is saved and restored so that the size chosen here does not carry over
			// to other OnGUI code.
			prevFont = GUI.skin.font;
			if(Screen.width <= 640){
				drawPauseButtonLowRes();
			}else{
				drawPauseButtonHiRes();
			}
			
			GUI.skin.font = prevFont;
		}
	}
	
	void drawPauseButtonHiRes(){
		GUI.skin.font = hiResFont;
		
		// For example, at 1280 by 720 the Resume button is at x 1030, y 260, and End Game is at y
		// 460, each 200 by 100.
		if(GUI.Button(new Rect(Screen.width - 250, Screen.height /2 - 100, 200, 100), "Resume")){
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
			FlightEnvironmentObject.BroadcastMessage("GameResume");
			cameraMover.SetCurrentPos(1);
		}
		
		if(GUI.Button(new Rect(Screen.width - 250, Screen.height /2 + 100, 200, 100), "End Game")){
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
			// Unlike Resume, this button leaves the camera position as it is.
			FlightEnvironmentObject.BroadcastMessage("GameStop");
		}
		
		
	}
	
	void drawPauseButtonLowRes(){
		
		GUI.skin.font = lowResFont;	
		
		
		// The low-resolution buttons are half size; at 640 by 480 Resume sits at x 515, y 190, and
		// is 100 by 50.
		if(GUI.Button(new Rect(Screen.width - 125,Screen.height /2 - 50,100,50), "Resume")){
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
			FlightEnvironmentObject.BroadcastMessage("GameResume");
			cameraMover.SetCurrentPos(1);
		}
		
		if(GUI.Button(new Rect(Screen.width - 125,Screen.height /2 + 50,100,50), "End Game")){
			Time.timeScale = 1.0f;
			AudioListener.pause = false;
			FlightEnvironmentObject.BroadcastMessage("GameStop");
		}
		
		
	}
	
	
	
}
