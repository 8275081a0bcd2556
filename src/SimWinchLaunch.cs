using UnityEngine;

/// <summary>
/// Winch at the far end of its spawn spot's runway. On StartLauncher it pulls the player aircraft
/// standing at the spot along the runway by a cable, until the cable is steep above the winch or
/// the aircraft reaches it; then the hook releases.
/// </summary>
public class SimWinchLaunch : MonoBehaviour {

	public float cableLength = 800f;
	// Pull in multiples of the aircraft's weight.
	public float pullFactor = 1.5f;
	public float releaseAngle = 60f;
	public float spotRadius = 30f;
	public bool isLaunching;

	private Rigidbody towed;
	private SimAircraftControl control;

	void StartLauncher () {
		GameObject player = GameObject.FindGameObjectWithTag(Utils.tagPlayer);
		// Only the aircraft standing at this spot is hooked.
		if (player == null || player.rigidbody == null || Vector3.Distance(player.transform.position, transform.position) > spotRadius) {
			return;
		}
		towed = player.rigidbody;
		control = player.GetComponentInChildren<SimAircraftControl>();
		if (control) {
			control.hookReleased = false;
		}
		isLaunching = true;
	}

	void FixedUpdate () {
		if (!isLaunching) {
			return;
		}
		if (towed == null) {
			isLaunching = false;
			return;
		}
		Vector3 cable = transform.position + transform.forward * cableLength - towed.position;
		float cableAngle = Mathf.Atan2(-cable.y, new Vector2(cable.x, cable.z).magnitude) * Mathf.Rad2Deg;
		if (cableAngle > releaseAngle || cable.magnitude < spotRadius) {
			isLaunching = false;
			if (control) {
				control.hookReleased = true;
			}
			Debug.Log("Winch released");
			return;
		}
		towed.AddForce(cable.normalized * pullFactor * towed.mass * -Physics.gravity.y);
	}
}
