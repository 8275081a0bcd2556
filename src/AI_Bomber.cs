/*
 * Switches a bomber between search and attack. Every five seconds it looks for the nearest
 * collider with the set tag on the target layers. Every two seconds it either moves the bombing
 * waypoint onto that target and steers the aircraft to the initial point, or restores the normal
 * waypoint once the target is gone. AI_WaypointReached broadcasts Fire after fireDelay seconds.
 */
using System.Collections;
using UnityEngine;

public class AI_Bomber : MonoBehaviour
{
	public AI_FixedWing_Aircraft AI_aircraft;

	public enum BomberMode
	{
		Attack,
		Search,
	}

	public BomberMode bomberMode = BomberMode.Search;
	public LayerMask targetLayer;

	public Transform tWaypoint;
	public Transform tResumeWaypoint;

	public Transform myTarget;

	private string targetTag = "USASmoke";
	private float fireDelay = 1.25f;

	public Transform tBombingWP;
	public Transform tBombInitialPoint;
	private Transform t;
	private float range = 8000f; // for smoke target;

	void Start()
	{
		tBombingWP.gameObject.SetActive(false);

		// Detached so the bombing waypoint keeps its world position while the bomber moves.
		tBombingWP.parent = null;

		t = transform;

		InvokeRepeating("SearchTarget", 5f, 5f);
		InvokeRepeating("SlowUpdate", 2f, 2f);
	}

	void SearchTarget(){

		// A target is kept until it reads as null, for example after its object is destroyed.
		if( myTarget != null ) return;

		Collider[] cols = Physics.OverlapSphere(t.position, range, targetLayer.value);

		float dist = range;
		// -1 means no tagged collider was found closer than range, and myTarget is then left
		// unchanged.
		int id = -1;
		for (int i = 0; i < cols.Length; i++)
		{
			if (cols[i].tag == targetTag)
			{
				float temp = Vector3.Distance(cols[i].transform.position, t.position);
				if (temp < dist)
				{
					id = i;
					dist = temp;
				}
			}
		}

		if (id != -1){ myTarget = cols[id].transform; }

	}

	void SlowUpdate(){

		if (myTarget){
			if (bomberMode == BomberMode.Search){
				bomberMode = BomberMode.Attack;

				tWaypoint.gameObject.SetActive(false);
				tBombingWP.gameObject.SetActive(true);
				tBombingWP.position = myTarget.position;
				tBombingWP.eulerAngles = new Vector3(0,Random.Range(0, 360f),0);
				AI_aircraft.tTarget = tBombInitialPoint;
			}
		}else{
			if (bomberMode == BomberMode.Attack){
				bomberMode = BomberMode.Search;
				tBombingWP.gameObject.SetActive(false);
				tWaypoint.gameObject.SetActive(true);
				AI_aircraft.tTarget = tResumeWaypoint;
			}


		}
	}

    IEnumerator AI_WaypointReached(GameObject wp)
    {
        yield return new WaitForSeconds(fireDelay);
        BroadcastMessage("Fire");
    }

}
