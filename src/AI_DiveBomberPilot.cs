/*
 * Finds the nearest collider with the target tag in range, then diverts its AI_FixedWing_Aircraft.
 * A detached bombing waypoint is placed on the target with a random heading and the aircraft is
 * sent to tBombInitialPoint. The blast waypoint is set to hand back the aircraft's previous target
 * afterwards. AI_WaypointReached, the message AI_Waypoint sends to notifyThisGO, clears the dive
 * and fires after fireDelay.
 */
using UnityEngine;
using System.Collections;

public class AI_DiveBomberPilot : MonoBehaviour {
	
	public AI_FixedWing_Aircraft AI_aircraft;
	
	public LayerMask targetLayer;
	
	public Transform tBombingWP;
	public Transform tBombInitialPoint;
	public Transform myTarget;
	public AI_Waypoint wpBlastPoint;
	
	Transform t;
	
	float range = 8000;
	
	float fireDelay = 1.25f;
	
	string targetTag = "USASmoke";
	
	bool isSetupDive;
	
	public bool fireWhenAtBlastPoint = true;
	
	// Use this for initialization
	void Start () {
		
		tBombingWP.gameObject.SetActive(false);
		t = transform;
		// Detached so the waypoint stays where it is placed in the world instead of moving with
		// the aircraft.
		tBombingWP.parent = null;
		
		InvokeRepeating("SlowUpdate",5,5);
		
	}
	
	void SlowUpdate(){
		
		if(myTarget != null && !isSetupDive){
			
			
			isSetupDive = true;
			
			tBombingWP.gameObject.SetActive(true);
			tBombingWP.position = myTarget.position;
			tBombingWP.eulerAngles = new Vector3(0,Random.Range(0f,360f),0);
			
			// Saved before the overwrite below; swapping the two lines would point the blast
			// waypoint at tBombInitialPoint.
			wpBlastPoint.nextWP = AI_aircraft.tTarget;
			AI_aircraft.tTarget = tBombInitialPoint;
			
			
		}
		else{
			
			Collider[] hitColliders = Physics.OverlapSphere(t.position,range,targetLayer);
			
			// Starting at range means only a tagged collider strictly nearer than range can be
			// chosen; with none found, myTarget keeps its value.
			float closestDist = range;
			int closestIndex = -1;
			for (int i = 0; i < hitColliders.Length; i++){
				if (hitColliders[i].tag == targetTag){
					float testDist = Vector3.Distance(hitColliders[i].transform.position,t.position);
					if(testDist<closestDist){
						closestIndex = i;
						closestDist = testDist;
					}
				}
			}
			
			if (closestIndex != -1){
				myTarget = hitColliders[closestIndex].transform;
			}
			
		}
   
		 
	}
	
	IEnumerator AI_WaypointReached(GameObject wp){
		
		// Clearing isSetupDive and myTarget lets the next SlowUpdate scan for a new target and set
		// up another dive.
		tBombingWP.gameObject.SetActive(false);
		isSetupDive = false;
		myTarget = null;
		
		yield return new WaitForSeconds(fireDelay);
		
		if(fireWhenAtBlastPoint){
			BroadcastMessage("Fire");
		}
		
	}

}
