/*
 * Enables this camera and aims it at the gunner's target only while the gunner has one.
 */
using UnityEngine;

public class FLIR_controller : MonoBehaviour
{
	public AIGunner gunner;
	private Transform t;
	
	void Start ()
	{
		camera.enabled = false;
		t = transform;
	}
	
	void Update ()
	{
		if (gunner != null && gunner.myTarget != null) {
			camera.enabled = true;
			t.LookAt (gunner.myTarget);
		} else {
			camera.enabled = false;
		}
	}
}
