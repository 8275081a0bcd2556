/*
 * Handles local play. It asks receivers in its hierarchy to generate thermals and winds, and it
 * spawns the offline player prefab at a given spawn spot.
 */
using UnityEngine;

public class GameManagerLOCAL : MonoBehaviour {
	
	public GameObject testPlayerGO;
	
	void Start () {
		
	}
	
	public void InitEnvironments() {
		BroadcastMessage("GenerateThermals", false);
		BroadcastMessage("GenerateWinds", false);
	}
	
	public GameObject Spawn(Transform spawnSpot) {
		testPlayerGO = GameObject.FindGameObjectWithTag("Player");
		// If a tagged Player already exists, it is moved to the spot and returned instead of
		// loading the prefab from the path saved in preferences.
		if (testPlayerGO == null) {
			//Default for offline
			string playerPrefabPath = PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline);
			Debug.Log("Load player: " + playerPrefabPath);
			return (GameObject) Instantiate(Resources.Load(playerPrefabPath) as GameObject, spawnSpot.position, spawnSpot.rotation);
		}
		else {
			Debug.LogWarning("Development mode. Skip loading player");
			testPlayerGO.transform.position = spawnSpot.position;
			testPlayerGO.transform.rotation = spawnSpot.rotation;
			
			return testPlayerGO;
		}
	}
}
