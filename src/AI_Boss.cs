/*
 * Spawns AI prefabs around spawn spots on two repeating timers that share AI_instances and
 * counter. Every 5 seconds SlowUpdate drops destroyed instances and adds one random prefab,
 * parented under this object, while fewer than maxNumberOfInstances are alive and fewer than
 * totalNumberOfInstances have been spawned in all. Every 2 seconds SlowUpdate_2s finds the tagged
 * player. It then switches all live instances off when the player is farther than
 * maxPlayerDistance from this object, and on otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AI_Boss : MonoBehaviour {

    public GameObject player;

	public GameObject[] AI_prefabs;
	public int maxNumberOfInstances = 6;
	public int totalNumberOfInstances = 12;

	public List<GameObject> AI_instances = new List<GameObject>();
	
	
	public Transform[] spawnSpots;
	
	/// <summary>
	/// Counts every spawn made, alive or destroyed; only increments here, so it caps the total
	/// rather than the live count.
	/// </summary>
	public int counter;
	
	public bool randomSpawn = true;
	
	public float randomSpawnRadius = 100;

	public float playerDistance;
	public float maxPlayerDistance = 2000;
	
	/// <summary>
	/// Index of the last spot used, so consecutive spawns avoid the same spot when more than one
	/// exists.
	/// </summary>
	int prevSpawnSpotID;
	Transform t;
    Transform tPlayer;

	// Use this for initialization
	void Start () {
	
		t = transform;
		
		InvokeRepeating("SlowUpdate",0,5);
        InvokeRepeating("SlowUpdate_2s", 0, 2);
	
	}

    void SlowUpdate_2s()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (player)
            {
                tPlayer = player.transform;
            }
        }
        else
        {
            if (tPlayer)
            {
                playerDistance = Vector3.Distance(t.position, tPlayer.position);
                if (playerDistance > maxPlayerDistance)
                {
                    foreach (GameObject go in AI_instances)
                    {
                        if (go)
                        {
                            go.SetActive(false);
                        }
                    }
                }
                else
                {
                    foreach (GameObject go in AI_instances)
                    {
                        if (go)
                        {
                            go.SetActive(true);
                        }
                    }
                }
            }
        }
    }
	
	void SlowUpdate(){
		
		// Checked before this call's spawn, so the object is destroyed on the call after the last
		// spawn, and the instances parented under it go with it.
		if(counter == totalNumberOfInstances)
		{
			Destroy(gameObject);
		}
		
		for (int i = 0; i < AI_instances.Count; i++)
		{
			if (AI_instances[i] == null){
				AI_instances.RemoveAt(i);
			}
		}
	
		if(AI_instances.Count < maxNumberOfInstances && counter < totalNumberOfInstances){
		
			int spawnSpot = UnityEngine.Random.Range(0,spawnSpots.Length);
			// With a single spot the loop is skipped and that spot is reused; otherwise it rerolls
			// until the spot differs from the previous one.
			while(spawnSpots.Length > 1 && spawnSpot == prevSpawnSpotID){
				spawnSpot = UnityEngine.Random.Range(0,spawnSpots.Length);
			}
			
			prevSpawnSpotID = spawnSpot;
			
			counter++;

			Vector3 randomPos = Vector3.zero;
			
			if (randomSpawn){
				// The offset is uniform over a square, not a circle: with a radius of 100, x and z
				// each fall between -50 and 50, and y stays 0.
				randomPos = new Vector3(UnityEngine.Random.Range(-randomSpawnRadius/2,randomSpawnRadius/2),0,UnityEngine.Random.Range(-randomSpawnRadius/2,randomSpawnRadius/2));

			}

			GameObject newVessel = Instantiate(AI_prefabs[UnityEngine.Random.Range(0,AI_prefabs.Length)], spawnSpots[spawnSpot].position + randomPos, Quaternion.identity) as GameObject;
			newVessel.transform.parent = t;
			
			AI_instances.Add(newVessel);
			
		}
	
	}

}
