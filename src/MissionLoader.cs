/*
 * Chooses which mission runs in a session and gives GameManager the tagged spawn spots. GameStart
 * first tries a mission index saved in PlayerPrefs, then an assigned development mission, and
 * otherwise loads Mission1 from Resources. Missions loaded from Resources are parented under this
 * object, so their SendMessageUpwards("UnlockMission") calls reach the coroutine here.
 */
using UnityEngine;
using System.Collections;

public class MissionLoader : MonoBehaviour {
	
	public string missionPrefabPath = "MainPrefabs/Missions/";
	public GameObject developingMission;
	public GameManager gameManager;
	private int missionIndex;
	
	/// <summary>
	/// The development mission stays hidden until GameStart chooses it.
	/// </summary>
	private void Start () {
		if(developingMission){
			developingMission.SetActive(false);
		}
	}
	
	public void GameStart(){
		if(developingMission == null && PlayerPrefs.HasKey(Utils.keyMissionIndex)){
			missionIndex = PlayerPrefs.GetInt(Utils.keyMissionIndex);
			Debug.Log("Going to load mission "+missionIndex);
			// The key is deleted once read, so a later GameStart with no fresh index falls back to
			// Mission1.
			PlayerPrefs.DeleteKey(Utils.keyMissionIndex);

			Debug.Log("Load Mission: Mission" + missionIndex);		
			// For example, index 3 first looks for a scene object named "Mission3" and only if
			// none is found loads missionPrefabPath + "Mission3".
			GameObject mission = GameObject.Find("Mission" + missionIndex);
			if(mission == null){
				GameObject go = (GameObject)Object.Instantiate(Resources.Load(missionPrefabPath + "Mission" + missionIndex));
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
			}else{
				mission.SetActive(true);
			}
		}else if(developingMission != null){
			Debug.Log("Enable developing mission");
			developingMission.SetActive(true);
		}else{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(missionPrefabPath+"Mission"+1));
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
		}
		// This runs after the mission is enabled because FindGameObjectsWithTag returns only
		// active objects.
		gameManager.spawnSpots = FindSpawnSpots("spawnSpot");
	}
	
	GameObject[] FindSpawnSpots (string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}
	
	IEnumerator UnlockMission (int missionIndex){
		string missionKeyName = Utils.keyMissionLock + missionIndex;
		
		yield return new WaitForSeconds(1);
		
		// A missing key or a stored 1 counts as locked, so the notice shows only on the first
		// unlock; 0 is stored either way.
		if(!PlayerPrefs.HasKey(missionKeyName) || PlayerPrefs.GetInt(missionKeyName) == 1){
			BroadcastMessage("showText", "Unlocked Mission #" + missionIndex);
		}
		
		PlayerPrefs.SetInt(Utils.keyMissionLock + missionIndex, 0);
	}
	
}
