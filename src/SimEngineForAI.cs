/*
 * Pushes the rigidbody along its forward axis with thrust scaled by throttleControl on each
 * physics step.
 */
using UnityEngine;

public class SimEngineForAI: MonoBehaviour {
	
	public float maxThrust = 10000.0f;
	
	public float throttleControl = 0.0f;
	Transform t;
	
	void Start () {
		t = transform;
	}
	
	void FixedUpdate () {
		rigidbody.AddForceAtPosition(maxThrust*throttleControl * t.forward, t.position);		
	}
}
