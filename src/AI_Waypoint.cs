/*
 * Acts as a trigger waypoint: when a matching collider enters, it activates nextWP, broadcasts
 * nextWP as the new target through SetTarget and tells notifyThisGO through AI_WaypointReached.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AI_Waypoint : MonoBehaviour {
	
	public Transform nextWP;
	
	public GameObject notifyThisGO;
	
	public GameObject UseForThisObjectOnly;
	public int UseForThisObjectOnly_ID;
	
	public string userTag = "AI";
	
	public int userLayer = 13;

	// Use this for initialization
	void Start () {
		// Cached once, so reassigning UseForThisObjectOnly later does not change which object
		// matches.
		if(UseForThisObjectOnly){
			UseForThisObjectOnly_ID = UseForThisObjectOnly.GetInstanceID();
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		int colGO_ID = other.gameObject.GetInstanceID();
		// An assigned object restricts the waypoint to that object alone; otherwise any collider
		// whose object has both userTag and userLayer matches.
		if(UseForThisObjectOnly != null && UseForThisObjectOnly_ID == colGO_ID){
			WaypointAction(other);
			
		}
		else if(UseForThisObjectOnly == null && other.gameObject.tag == userTag && other.gameObject.layer == userLayer)
		{
			WaypointAction(other);
			
		}
		
	}
	
	void WaypointAction(Collider other){
		
		if(nextWP){
			nextWP.gameObject.SetActive(true);
		}
		
		// RequireReceiver reports an error when nothing under other handles SetTarget; a null
		// nextWP is passed as is.
		other.BroadcastMessage("SetTarget", nextWP, SendMessageOptions.RequireReceiver);
		
		
		if(notifyThisGO){
			notifyThisGO.BroadcastMessage("AI_WaypointReached", gameObject);
		}
		
	}
	
}
