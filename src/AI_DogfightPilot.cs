/*
 * Every 5 seconds, after a 5 second delay, finds the nearest collider on targetLayer tagged
 * targetTag within range and makes it the aircraft's tTarget; if none is found, the previous
 * target stays in place.
 */
using UnityEngine;

public class AI_DogfightPilot : MonoBehaviour {
	
	public AI_FixedWing_Aircraft aircraft;
	public Transform myTarget;
	public LayerMask targetLayer;
	public string targetTag;
	
	Transform t;
	
	float range = 10000;

	// Use this for initialization
	void Start () {
	
		InvokeRepeating("SlowUpdate",5,5);
		t = transform;
		
	}
	
	void SlowUpdate(){
		
		Collider[] hitColliders = Physics.OverlapSphere(t.position,range,targetLayer);
		
		float closestDist = range;
		int closestIndex = -1;
		for (int i = 0; i < hitColliders.Length; i++){
			if (hitColliders[i].tag == targetTag){
				float testDist = Vector3.Distance(hitColliders[i].transform.position,t.position);
				if(testDist < closestDist){
					closestIndex = i;
					closestDist = testDist;
				}
			}
		}
		
		if (closestIndex != -1){
			myTarget = hitColliders[closestIndex].transform;
			aircraft.tTarget = myTarget;
		}
		
	}
	
}
