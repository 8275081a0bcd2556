/*
 * Keeps all children inactive until a collider tagged playerTag enters this object's trigger,
 * activates them then, and deactivates them again when it leaves.
 */
using UnityEngine;

public class AI_Group_Manager : MonoBehaviour {
	
	Transform t;
	public string playerTag = "Player";

	// Use this for initialization
	void Start () {
	
		t = transform;
		enable_AI(false);
	
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.tag == playerTag){
			enable_AI(true);
		}
		
	}

	void OnTriggerExit(Collider other){
		if(other.tag == playerTag){
			enable_AI(false);
		}
		
	}
	
	void enable_AI(bool status){
		for(int i=0; i<t.childCount; i++){
			Transform child = t.GetChild(i);
			child.gameObject.SetActive(status);
		}
	}
	
}
