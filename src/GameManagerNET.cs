/*
 * Puts this client into a shared Photon room and reacts to every connection outcome. Start builds
 * the game version from stored preferences, and GameConnect connects with it, so Start must run
 * first. When the room list arrives, the client joins the first room with free space or creates
 * one. Each failure stores a message under the return-message key, and the failures that
 * disconnect lead to OnDisconnectedFromPhoton. That handler reloads either the current scene or
 * scene 0. Spawn creates the networked player object at a given spot.
 */
using UnityEngine;


public class GameManagerNET : MonoBehaviour
{
	string gameVersion;
	public bool isRestart = false;
	public int maxPlayersPerRoom = 10;

	public void Start() 
	{
		gameVersion = Utils.gameVersion;
		
		// Photon only matches clients that connect with the same version string, so the location
		// and the race suffix keep players apart. For example, a base version v with location L
		// gives "v_L", or "v_L_race" in competition mode.
		gameVersion = Utils.gameVersion + "_" + PlayerPrefs.GetString(Utils.keyLocationName);
		
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1){
			//competition mode
			gameVersion = gameVersion + "_race";
		}
		
	}

	/// <summary>
	/// Uses the gameVersion that Start assigned; if called before Start, a null version is passed.
	/// </summary>
	public void GameConnect(){
		PhotonNetwork.ConnectUsingSettings(gameVersion);
	}
	
	public void GameDisconnect(){
		PhotonNetwork.Disconnect();
	}

	void OnFailedToConnectToPhoton(DisconnectCause cause){
		string msg = Utils.msgFailedToConnect;
		Debug.Log(msg);
		PlayerPrefs.SetString(Utils.keyReturnMessage, msg);
	}
	
	void OnReceivedRoomList(){
		
		Debug.Log("Connected to Photon, game version: " + gameVersion);

		// The stored player name is set here, after connecting, so other players in the room see
		// it.
		PhotonNetwork.playerName = PlayerPrefs.GetString(Utils.keyPlayerName);
		
		Debug.Log("Current room count:" + PhotonNetwork.countOfRooms);

		// Joins the first room below the capacity. For example, with rooms holding 10 and 3
		// players and a maximum of 10, it joins the second room.
		if(PhotonNetwork.countOfRooms > 0){
			RoomInfo[] theRooms = PhotonNetwork.GetRoomList();
			for(int roomNum = 0; roomNum < theRooms.Length; roomNum++){
				
				// The robot-mode check only tests whether the key exists, whatever its value, and
				// if it exists the client always creates a new room.
				if(theRooms[roomNum].playerCount < maxPlayersPerRoom && !PlayerPrefs.HasKey(Utils.keyEnableRobotMode)){
					PhotonNetwork.JoinRoom(theRooms[roomNum].name);
					Debug.Log("Joining room " + theRooms[roomNum].name);
					return;
				}
					
			}
				
		}else{
			Debug.Log("No room available.");
		}
		
		Debug.Log("Create new room");
		// The room name is built from the network time, and the room is visible, open and capped
		// at maxPlayersPerRoom.
		PhotonNetwork.CreateRoom("room_" + PhotonNetwork.time, true, true, maxPlayersPerRoom);
	}
	
	void OnPhotonJoinRoomFailed(){
		string msg = Utils.msgFailedToJoinGame;
		Debug.Log(msg);
		PlayerPrefs.SetString(Utils.keyReturnMessage, msg);
		// Disconnecting here triggers OnDisconnectedFromPhoton, which reloads a scene.
		PhotonNetwork.Disconnect();
	}
	
	void OnPhotonCreateRoomFailed(){
		string msg = Utils.msgFailedToCreateGame;
		Debug.Log(msg);
		PlayerPrefs.SetString(Utils.keyReturnMessage, msg);
		PhotonNetwork.Disconnect();
		
	}
	
	void OnJoinedRoom(){
		Debug.Log("Joined Room: " +  PhotonNetwork.room.name + " with " + (PhotonNetwork.room.playerCount-1) + " player(s) playing.");
		
		// Only the master client generates thermals and winds, so they are created once per room
		// rather than by every joining client.
		if(PhotonNetwork.isMasterClient){
			BroadcastMessage("GenerateThermals", true);
			BroadcastMessage("GenerateWinds", true);
		}
		
	}
	
	void OnConnectionFail(){
		string msg = Utils.msgConnectionFailed;
		Debug.Log(msg);
		PlayerPrefs.SetString(Utils.keyReturnMessage, msg);
		
	}
	
	void OnDisconnectedFromPhoton(){
		
		Debug.Log("Disconnected From Photon");

		// Skip-splash is set before either reload.
		PlayerPrefs.SetInt(Utils.keySkipSplash, 1);

		if(isRestart){
			// The flag is cleared before reloading so that a later disconnect returns to scene 0
			// unless a restart is requested again.
			isRestart = false;
			Application.LoadLevel(Application.loadedLevel);
		}else{
			Application.LoadLevel(0);
		}
	}
	
	public GameObject Spawn(Transform spawnSpot) {		
		// The prefab path comes from PlayerPrefs, and the spawn spot's name is passed as
		// instantiation data with group 0, so other clients receive it too.
		return PhotonNetwork.Instantiate(PlayerPrefs.GetString(Utils.keyPlayerPrefabPathNetwork), spawnSpot.position, spawnSpot.rotation,0,new object[] {spawnSpot.name});
	}
}
