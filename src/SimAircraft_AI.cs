/*
 * Runs a simple autopilot. Update reads the aircraft's state and computes pitch torque from its
 * height above ground, FixedUpdate applies that torque to the rigidbody, and roll stays zero.
 */
using UnityEngine;

public class SimAircraft_AI: MonoBehaviour {
	public SimAircraft aircraft;
	
	public float stablizerConst = 10.0f;
	public float maxPitchTorque = 100000.0f;
	public float maxRollTorque = 100000.0f;
	
	public float targetAlt_m = 2000.0f;
	public float targetHeading = 284f;  // true heading
	public float minAGL = 1000.0f;
	public float maxPitchAngle = 60.0f;  // climb out limit
	
	private Transform t;
	
	private float pitchTorque = 0.0f;
	private float rollTorque = 0.0f;
	
	public float pitchControl;
	public float rollControl;
	
	public float myHeading;
	public float myASL;
	public float myAGL;
	public float myAirspeed_kts;
	public float myPitchAngle;
	public float myBankAngle;
	
	void Start () {
		t = transform;
	}
	
	void Update () {
		myASL = aircraft.altitude;
		myAGL = aircraft.altitudeAGL;
		myHeading = t.eulerAngles.y;
		
		
		// Converts metres per second to knots.
		myAirspeed_kts = aircraft.fwdAirspeed * 1.9438444f;
		myPitchAngle = aircraft.pitchAngle;
		myBankAngle = aircraft.bankAngle;
		
		
		// The factor is 1 when the aircraft is 100 m or more below minAGL, 0 at minAGL and
		// negative above it. For example, AGL 950 with minAGL 1000 gives 0.5, so the target pitch
		// is 30 degrees.
		float altCaptureFactor = Mathf.Min((minAGL-myAGL)*0.01f, 1.0f);
		// pitch control law
		pitchControl = (maxPitchAngle * altCaptureFactor - myPitchAngle) / maxPitchAngle;
		rollControl = 0.0f;
		
		pitchTorque = pitchControl * maxPitchTorque;
		rollTorque = rollControl * maxRollTorque;
	}

	void FixedUpdate () {
		// Pitch torque is negated about the local x axis.
		rigidbody.AddRelativeTorque( new Vector3(-pitchTorque, 0 ,rollTorque));
	}
}
