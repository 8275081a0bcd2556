/*
 * Applies the clamped pitch x and yaw y to this mount each physics step while the autopilot is
 * active. Resetting zoom and pan, or stopping the autopilot, restores the starting angles and
 * zeroes x and y.
 */
using UnityEngine;

public class CameraMountAccelPan : MonoBehaviour {
	
	public SimHeliAutoPilot heliAutoPilot;
	public AccelerometerCal accelCalibration;
	public float OffsetX;
	public float OffsetY;
	private Transform t;
	public float inputX;
	public float inputY;
	public float rotationXSense = 1f;
	public float rotationYSense = 1f;
	
	Vector3 v3Org = Vector3.zero;
	public float maxX = 90;
	public float maxY = 180;
	public float x = 0;
	public float y = 0;
	
	private float prevMouseX;
	private float prevMouseY;
	
	
	void Start () {
		t = transform;
		// The starting angles are saved here so ResetZoomPan can restore them.
		v3Org = t.localEulerAngles;
	}
	
	void FixedUpdate () {
		if (!heliAutoPilot.activate) return;

		if (x > maxX) x = maxX;
		if (x < -maxX) x = -maxX;
		if (y > maxY) y = maxY;
		if (y < -maxY) y = -maxY;
		
		t.localEulerAngles = new Vector3(x, y, 0);
	}
	
	public void ResetZoomPan() {
		if (t) {
			t.localEulerAngles = v3Org;
			x = 0;
			y = 0;
		}
	}
	
	void StopAutoPilot() {
		ResetZoomPan();
	}
}
