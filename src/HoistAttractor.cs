/*
 * Pulls a hook toward a target. While a Hoist-tagged collider stays in the trigger, each frame
 * pushes its rigidbody toward tTarget with a constant force. The direction comes from a helper
 * transform parented at the hook that looks at the target.
 */
using UnityEngine;

public class HoistAttractor : MonoBehaviour {
	
	public Transform tTarget;
	public Transform tHook;
	private Transform tLooker;
	
	public SphereCollider collider;
	
	public float force = 1000;

	// Use this for initialization
	void Start () {

		tLooker = new GameObject().transform;
		
	}
	
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "Hoist"){
			tHook = other.transform;
			tLooker.parent = tHook;
			tLooker.localPosition = Vector3.zero;
		}		
	}
	
	void OnTriggerExit(Collider other){
		// Any collider leaving the trigger clears the hook, not only Hoist-tagged ones.
		tHook = null;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(tHook && tTarget){
			tLooker.LookAt(tTarget.position);
			tHook.rigidbody.AddForce(tLooker.forward * force);
		}
		
	}
}
