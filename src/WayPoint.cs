using UnityEngine;

/// <summary>
/// Sends WaypointCompleted to its parents when its mode's condition is met. Destroy mode waits
/// until every target is gone, checked once a second. Reach mode waits for an aim-spot collider in
/// its trigger. The transportable modes wait for the matching message while the component is
/// enabled. DoNothing never completes.
/// </summary>
[ExecuteInEditMode]
public class WayPoint : MonoBehaviour 
{
	public enum WaypointMode
	{
		Reach,Destroy,DoNothing, TransportableFulled,TransportableEmptied
	}

	public WaypointMode waypointMode;
	public GameObject[] DestroyTargets;

	public bool testReach;

	public GameObject nextWP;

	// Use this for initialization
	void Start ()
	{
		if(waypointMode == WaypointMode.Destroy)
		{
			InvokeRepeating("CheckDestroy",1,1);
		}
	}

	void CheckDestroy()
	{
		foreach(GameObject go in DestroyTargets)
		{
			// Destroyed objects compare equal to null, so one surviving target postpones the check
			// by a second; an empty array completes on the first check.
			if(go!=null) return;
		}
		CancelInvoke("CheckDestroy");
		SendMessageUpwards("WaypointCompleted");
	}

	void OnTriggerEnter(Collider other) 
	{
		if(waypointMode == WaypointMode.Reach)
		{
			if(other.tag=="aimSpotUSA" || other.tag=="aimSpotNVA")
			{
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}

	void TransportableFulled()
	{
		if(enabled)
		{
			if(waypointMode==WaypointMode.TransportableFulled)
			{
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}

	void TransportableEmptied()
	{
		if(enabled)
		{
			if(waypointMode==WaypointMode.TransportableEmptied)
			{
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}
}
