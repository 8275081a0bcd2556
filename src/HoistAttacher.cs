/*
 * Slings cargo under a hoist and drops it at the drop-off zone. A Hoist-tagged collider entering
 * while Released adds a SpringJoint from the cargo to the hoist's parent rigidbody. Entering the
 * named drop-off zone while Attached starts a countdown that removes the joint. The status moves
 * from Released to Attached to Waiting and back to Released. Only the master instance sends
 * messages, and while a hoist is held a line is drawn from the cargo to it.
 */
using UnityEngine;
using System.Collections;

public class HoistAttacher : MonoBehaviour {
	
	public GameObject goCargo;	
	
	public HoistStatus hoistStatus;
	
	public LineRenderer lineRenderer;
	private Transform tGoCargo;
	private Transform tHoist;
	private SpringJoint joint;
	public string Hoist_tag = "Hoist";
	public string Dropoff_name = "DropOffZone";
	
	/// <summary>
	/// The countdown runs in one-second steps, so 3 shows "Load release in: 3", then 2, then 1.
	/// </summary>
	private int releaseDelay = 3; //unit: seconds
	
	public float slingLength = 5.0f;
	
	public Vector3 slingAnchor = Vector3.zero;
	
	public bool isMaster = true;
	
	/// <summary>
	/// A very high spring constant pulls the cargo back hard once it exceeds maxDistance from the
	/// hook.
	/// </summary>
	private float spring = 10000000;
	
	public enum HoistStatus{
		Released,
		Attached,
		Waiting	
	}
	
	void Start () {
		tGoCargo = goCargo.transform;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == Hoist_tag && hoistStatus == HoistStatus.Released){
			tHoist = other.transform;
			
			joint = goCargo.AddComponent<SpringJoint>();
			
			joint.anchor = slingAnchor;
			joint.maxDistance = slingLength;
			joint.spring = spring;
			// The hoist collider needs a parent with a Rigidbody, because the joint connects to
			// the parent's body.
			joint.connectedBody = tHoist.parent.rigidbody;
			
			hoistStatus = HoistStatus.Attached;
			
			if(isMaster){
				SendMessageUpwards("HoistAttached");
			}
			
		}
		
		//trigger hook drop	
		if(other.name == Dropoff_name && hoistStatus == HoistStatus.Attached && tHoist != null){
		
			if(isMaster){
				Debug.Log("Hoist release: " + Time.time.ToString());
				
				// BroadcastMessage reaches ReleaseHoist on this object and its children, and Unity
				// runs it as a coroutine because it returns IEnumerator.
				BroadcastMessage("ReleaseHoist");	
			}
			
		}
		
	}
	
	IEnumerator ReleaseHoist(){
		
		// The Waiting status blocks both trigger branches for the whole countdown and the cooldown
		// after it.
		hoistStatus = HoistStatus.Waiting;
		
		for(int i=releaseDelay; i>0; i--){
			if(isMaster){
				SendMessageUpwards("showText", "Load release in: " + i);
			}
			yield return new WaitForSeconds(1);
		}
			
		Destroy(joint);
		tHoist = null;
		
		if(isMaster){
			SendMessageUpwards("HoistReleased");
		}
		
		// The 30-second cooldown keeps the cargo from reattaching right after the drop.
		yield return new WaitForSeconds(30);
		
		hoistStatus = HoistStatus.Released;
		
	}
	
	// Update is called once per frame
	void Update () {
		// tHoist becomes null on release, which hides the line.
		if(tHoist){
			lineRenderer.enabled = true;
			lineRenderer.SetPosition(0, tGoCargo.position);
			lineRenderer.SetPosition(1, tHoist.position);
		}else{
			lineRenderer.enabled = false;
		}
	}
	
}
