using UnityEngine;

/// <summary>
/// Turns its cloud to face the main camera.
/// </summary>
public class CloudBillboard : MonoBehaviour {

	void LateUpdate () {
		Camera cam = Camera.main;
		if (cam) {
			transform.LookAt(transform.position + cam.transform.rotation * Vector3.forward, cam.transform.rotation * Vector3.up);
		}
	}
}
