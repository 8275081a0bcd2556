/*
 * Eases an elevator pitch torque towards the elevator input times forward airspeed, and applies it
 * about the aircraft's local x axis on each physics step.
 */
using UnityEngine;

public class SimTorqueControl : MonoBehaviour {

public SimAircraftControl aircraftControl;
public SimAircraft aircraft;

public float elevatorTorque;
private Rigidbody aircraft_rig;

public float elevatorTorqueFactor = 100;
public float elevatorTorqueSmooth = 0.5f;

void Start () {
	aircraft_rig = aircraft.myRigid;
}

void FixedUpdate () {
	// Each step moves the torque by fixedDeltaTime × 0.5 of the gap, e.g. 0.02 × 0.5 = 1% per
	// step.
	elevatorTorque = Mathf.Lerp(elevatorTorque,aircraftControl.inputEle * aircraft.fwdAirspeed * elevatorTorqueFactor, Time.fixedDeltaTime * elevatorTorqueSmooth);
	aircraft_rig.AddRelativeTorque(elevatorTorque,0,0);
	
}
}
