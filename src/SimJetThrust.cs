/*
 * Computes jet thrust each frame from turbine RPM, forward airspeed and air density, and pushes
 * the aircraft's Rigidbody along this object's forward axis on every physics step.
 */
using UnityEngine;

public class SimJetThrust : MonoBehaviour {
public SimAtmosphere atmosphere;
public SimTurbineEngine turbineEngine;
public SimAircraft aircraft;
public float thrustForce;
public float RPM_Thurst_Ratio = 1;
public float airspeedThrustRatio = 0.1f;
private Rigidbody aircraftRig;
private Transform t;

void Start () {
	t = transform;
	aircraftRig = aircraft.myRigid;
}
	
void Update () {
	// At 6000 RPM, an airspeed of 50 and a density of 1, the thrust is 6000 × 1 + 50 × 0.1 × 6000
	// = 36000.
	thrustForce = (turbineEngine.engineRPM * RPM_Thurst_Ratio + aircraft.fwdAirspeed * airspeedThrustRatio * turbineEngine.engineRPM) * atmosphere.density;
}
	
void FixedUpdate () {
	aircraftRig.AddForceAtPosition(thrustForce * t.forward, t.position);
	}
}
