using UnityEngine;

/// <summary>
/// Hangs one ordnance on this point: it is spawned here, both its hinge and fixed joints are
/// connected to the player's rigidbody, and it is parented to this point. ReLoad does nothing while
/// a child is still attached.
/// </summary>
public class WeaponHanger : MonoBehaviour {

	public Rigidbody playerRigid;
	public GameObject ordnance_prefab;
	GameObject ordnance;

	// Use this for initialization
	void Start () {
		ReLoad();
	}
	
	void ReLoad(){
		if(transform.childCount>0)	return;
		
		
		ordnance = (GameObject)Instantiate(ordnance_prefab,transform.position,transform.rotation);
		HingeJoint joint = ordnance.GetComponent<HingeJoint>();
		FixedJoint fixedJoint = ordnance.GetComponent<FixedJoint>();
		
		joint.connectedBody = playerRigid;
		fixedJoint.connectedBody = playerRigid;
		
		ordnance.transform.parent = transform;
	}

}
