/*
 * Drives a play session. GameStart picks online or local setup from a saved preference, and a
 * generated wind or a restart then begins the take-off clearance coroutine. That coroutine waits,
 * claims a free spawn spot, and either spawns the player or, on restart, moves the existing one.
 * Pause and resume are relayed to the player, and stopping destroys the terrain and then
 * disconnects or loads the missions scene.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public GameObject terrainGameObj;
	
	public CameraMover cameraMover;
	
	public GameManagerNET gameManagerNET;
	public GameManagerLOCAL gameManagerLOCAL;
	
	public GameObject takeoffClearanceUI;
	public TextMesh takeoffClearanceCounter;
	public TextMesh txtGamePauseNetworkTimeOut;
	
	public GameObject player;
	public GameObject UIInFlightPanel;
	
	private bool isGameStarted;
	private bool isGamePaused;
	private bool isGameRestart;
	
	public GameObject[] spawnSpots;
	private Transform spawnSpot;
	
	public float TakeoffTimeOut = 10;
	public float GamePauseNetworkTimeOut = 10;
	public bool playOnline = true;
	
	
	//Called by GameInit
	void GameStart() {
		Debug.Log("Send rate: " + PhotonNetwork.sendRate);
		Debug.Log("Send rate On Serialize: " + PhotonNetwork.sendRateOnSerialize);
		// Online play needs the saved key to be set to 1; a missing key or any other value means
		// local play.
		if (PlayerPrefs.HasKey(Utils.keyPlayOnline) && PlayerPrefs.GetInt(Utils.keyPlayOnline) == 1) {
			playOnline = true;
		}
		else {
			playOnline = false;
		}
		//network for online, offline for local loading
		if (playOnline) {
			gameManagerNET.GameConnect();	
		}
		else {
			gameManagerLOCAL.InitEnvironments();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
	    // The user tapped Home might got a phone call
	    Debug.Log("Game suspended");
		// Only a running, unpaused game is paused, by sending the tap the pause button would send,
		// so the usual pause path runs.
		if (isGameStarted && pause && !isGamePaused) {
			//mimic push tap pause button
			UIInFlightPanel.BroadcastMessage("TouchTap", "tapPause");
		}
	}
	
	void GamePause() {
		//game manager
		Debug.Log("Game Pause");
		isGamePaused = true;
		
		if (player) {
			player.BroadcastMessage("GamePause");
		}
	}
	
	void GameResume() {
		//game manager
		Debug.Log("Game Resume");
		isGamePaused = false;
		
		if (player) {
			player.BroadcastMessage("GameResume");
		}
	}
	
	void GameStop() {
		isGameStarted = false;
		
		Object.Destroy(terrainGameObj);
		Resources.UnloadUnusedAssets();
		
		if (playOnline) {
			if (PhotonNetwork.connected) {
				gameManagerNET.GameDisconnect();
			}
		}
		else {
			PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
			Object.Destroy(player);
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("missions");
		}
	}
	
	void GameRestart() {
		// In competition mode a restart ends the session instead of queuing for take-off again.
		if (PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1) {
			BroadcastMessage("GameStop");
		}
		else {
			// This flag makes the clearance coroutine move the existing player rather than spawn a
			// new one.
			isGameRestart = true;
			BroadcastMessage("WaitForTakeoffClearance");
		}
	}
	
	void WindGenerated(SimWind.WindDirection windDir) {
		Debug.Log("Wind at: " + windDir);
		BroadcastMessage("WaitForTakeoffClearance");
	}
	
	IEnumerator WaitForTakeoffClearance() {

		//reset camera....
		cameraMover.SetCurrentPos(0);

		takeoffClearanceUI.SetActive(true);
		
		// i counts elapsed seconds across both waiting loops and feeds the on-screen counter.
		float i = 0;
		int initialWaitTime = 1;
		while (true) {
			
			takeoffClearanceCounter.text = (i+1).ToString();
			
			//start player waiting for take-off clearance...
			//if spawn spot is not busy, pick it up..
			yield return new WaitForSeconds(1);
			
			i++;
			
			// With initialWaitTime 1, this loop shows 1, waits one second and exits with i at 1.
			if (i >= initialWaitTime) {
				break;
			}
		}
		
		//find empty spawn spot.
		spawnSpot = null;
		// Each second, the first spot whose SpawnSpotScript is not busy is taken; if all are busy,
		// the wait continues.
		while (true) {
			yield return new WaitForSeconds(1);
			
			takeoffClearanceCounter.text = (i+1).ToString();
			
			foreach (GameObject spot in spawnSpots) {
				SpawnSpotScript spawnSpotScript = spot.GetComponent<SpawnSpotScript>();
				if (spawnSpotScript.isBusy != true) {
					Debug.Log("Spawn at :" + spot.name);
					spawnSpot = spot.transform;
					break;
				}
			}
			
			if (spawnSpot != null) {
				break;
			}
			
			i++;
			
			Debug.Log("Waiting for take-off clearance: " + (i+1) + " second(s)");
			
			// Once i exceeds TakeoffTimeOut, the failure message is stored for the splash screen
			// and the session is ended through a network disconnect or GameStop.
			if (i > TakeoffTimeOut) {
				string message = Utils.msgFailedToObtainClearance;
				Debug.Log(message);
				PlayerPrefs.SetString(Utils.keyReturnMessage, message); //return message on Splash screen next time player starts the game.
				if (PhotonNetwork.connected) {
					gameManagerNET.GameDisconnect();
				}
				else {
					PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
					GameStop();
				}
			}
		}
		
		if (isGameRestart) {
			BroadcastMessage("GameResume");
			if (playOnline && PhotonNetwork.connected) {
				// Online, the spawn spot travels with the restart message; offline, the player is
				// placed at the spot before the message is sent.
				player.BroadcastMessage("GameRestart", spawnSpot);
			}
			else {
				player.transform.position = spawnSpot.position;
				player.transform.rotation = spawnSpot.rotation;
				player.BroadcastMessage("GameRestart");
			}
			
			PrepareLauncher();
			isGameRestart = false; //end restart task.
		}
		
		else {
			SpawnPlayer();
		}
	}
		
	void SpawnPlayer() {
		// Spawning goes through the network manager only while online and connected; otherwise the
		// local manager spawns the player.
		if (playOnline && PhotonNetwork.connected) {
			player = gameManagerNET.Spawn(spawnSpot);
		}
		else {
			player = gameManagerLOCAL.Spawn(spawnSpot);
		}
		PrepareLauncher();
	}
	
	void PrepareLauncher() {
		EnableUIForUser();
	}
		
	void EnableUIForUser() {
		takeoffClearanceUI.SetActive(false);
		// Marking the game as started lets OnApplicationPause forward system pauses.
		isGameStarted = true;
	}
	
	//Message from UITakeoffClearance
	void TouchTap(string source) {
		if (source == "tapCenter") {
			//Calibrate Acceleration
			if (player) {
				player.BroadcastMessage("AccelerometerCalibrate");
			}
		}
	}
	
	void AccelerometerCalibrate() {
		//from autopilot if it's fail to accelerate.
		//continue calibration process...
		if (player) {
			player.BroadcastMessage("AccelerometerCalibrate");
		}
	}
}
