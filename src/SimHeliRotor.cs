/*
 * Turns engine RPM into a capped rotor RPM, rotor lift and three control torques, and uses them to
 * drive the rotor animation, the swap between spinning and static rotor meshes, and the rotor and
 * blade sound. Update computes these values each frame from SimAircraftControl inputs, the
 * turbine's RPM, forward airspeed and air density. FixedUpdate then applies them to the aircraft's
 * Rigidbody and eases the hull back towards level. A RotorFailed message sets a flag that adds
 * uncontrolled yaw torque. The yaw torque is also passed on as the control angle of a separate
 * vertical stabilizer airfoil.
 */
using UnityEngine;

public class SimHeliRotor : MonoBehaviour {

public SimAtmosphere atmosphere;
	
public Animation rotorsAnimation;
public AnimationClip rotorsAnimationClip;
public Renderer[] rotorSpinRender;
public Renderer[] rotorStaticRender;

public SimAircraftControl aircraftControl;
public SimAircraft aircraft;
public SimTurbineEngine heliEngine;

public float EngineRPM;
public float RotorRPM;
public float liftForce;

public float rotorMaxRenderStaticRPM = 100;
public float rotorAnimationFactor = 0.75f;

public float gearRatio = 0.1f;
public AudioSource rotorSoundEffect;
public float rotorSoundPitchFactor = 0.0025f;
public float rotorSoundVolumeFactor = 0.0025f;

public AudioSource bladeSoundEffect;
public float bladeSoundPitchFactor = 0.00001f;
public float bladeSoundVolumeFactor = 0.00001f;

public SimAirfoil airfoil;

public float liftFactor = 1;
public float stablizerConst = 1;
private Rigidbody aircraftRig;
public float throttleControl = 0;

public float rollControlFactor = -200;
public float pitchControlFactor = 200;
public float yawControlFactor = 500;

private float yawTorque;
private float pitchTorque;
private float rollTorque;

private float throttleMin;

private Transform t;
private Transform t_aircraft;

/// <summary>
/// Caches the aircraft's Rigidbody and transforms, and derives the rotor RPM ceiling from the
/// engine maximum, e.g. 6000 × 0.1 = 600.
/// </summary>
void Start () {

	aircraftRig = aircraft.myRigid;
	t = transform;
	t_aircraft = aircraft.myRigid.transform;
	
		maxRotorRPM = heliEngine.engineMaxRPM * gearRatio;
		
	// The rotor clip plays in blend mode so it can run alongside other clips on the same
	// Animation, and its speed is set every frame below.
	rotorsAnimation[rotorsAnimationClip.name].blendMode = AnimationBlendMode.Blend;
	rotorsAnimation.Blend(rotorsAnimationClip.name);
}
	
void Update () {
		// This check runs before RotorRPM is recomputed, so it uses the value left from the
		// previous frame.
		if (RotorRPM > rotorMaxRenderStaticRPM ) {
			foreach(Renderer rend in rotorSpinRender) { rend.enabled = true; }
			foreach(Renderer rend in rotorStaticRender) { rend.enabled = false; }
		} else {
			foreach(Renderer rend in rotorSpinRender) { rend.enabled = false; }
			foreach(Renderer rend in rotorStaticRender) { rend.enabled = true; } 	
		}
		
	rotorsAnimation[rotorsAnimationClip.name].speed = RotorRPM * rotorAnimationFactor;
	

		
	throttleControl = aircraftControl.inputThrottle + throttleMin;
	

	EngineRPM = heliEngine.engineRPM;
	// Forward airspeed also turns the rotor. With the engine at 4000 and an airspeed of 30, the
	// rotor would be at 400 + 300 = 700, which the cap cuts to 600.
	RotorRPM = EngineRPM * gearRatio + aircraft.fwdAirspeed*10 ;
	if (RotorRPM > maxRotorRPM) {
		RotorRPM = maxRotorRPM;
	}

	// Lift scales with engine RPM rather than the capped rotor RPM, and with throttle and air
	// density, so zero throttle gives zero lift.
	liftForce = EngineRPM * liftFactor * throttleControl * atmosphere.density;
	
	// Every control torque is scaled by rotor RPM, so stick and pedal inputs have no effect while
	// the rotor is stopped.
	rollTorque = aircraftControl.inputAil * RotorRPM * rollControlFactor;
	pitchTorque = aircraftControl.inputEle * RotorRPM * pitchControlFactor;
	yawTorque = aircraftControl.inputRud * RotorRPM * yawControlFactor;
	// With full rudder and the rotor at 600, yaw torque is 1 × 600 × 500 = 300000, and the
	// stabilizer angle becomes 300000 × 0.00004 = 12.
	verticalStab.alpha_control = yawTorque * verticalStabAlphaMixFactor;
	
	if (rotorSoundEffect) {
		rotorSoundEffect.pitch = RotorRPM * rotorSoundPitchFactor;
	}
	if (rotorSoundEffect) {
		rotorSoundEffect.volume =RotorRPM * rotorSoundVolumeFactor;
	}	
	if (bladeSoundEffect) {
		bladeSoundEffect.pitch = liftForce * bladeSoundPitchFactor + EngineRPM * 0.0001f;
	}
	if (bladeSoundEffect) {
		bladeSoundEffect.volume = liftForce * bladeSoundVolumeFactor + EngineRPM * 0.0001f;
	}	
		
}
	
/// <summary>
/// Forces are applied here on the physics step from values that Update computed. The lift acts at
/// the rotor's position along its up axis, so a rotor that is off the center of mass also adds a
/// moment.
/// </summary>
void FixedUpdate () {
	
	// apply rotor force to aircraftRig as Rigidbody, on position of SimHeliRotor
	aircraftRig.AddForceAtPosition(liftForce * t.up, t.position);
	
	// apply torque to aircraftRig in axises
	aircraftRig.AddRelativeTorque(pitchTorque, yawTorque, rollTorque);
		
	// if rotor is failed, simulate anti-torque fail
	if (isRotorFailed) {
		// After a failure the extra yaw torque grows with lift, e.g. a lift of 500 gives 5000, and
		// no control input cancels it.
		aircraftRig.AddRelativeTorque(0, liftForce * TailRotorFailedFactor, 0);
	}
	
	// stabalize aircraft
	t_aircraft.rotation = Quaternion.Slerp(t_aircraft.rotation, Quaternion.Euler(0, t_aircraft.localEulerAngles.y , 0), Time.deltaTime * stablizerConst); // fix pitch and roll
		
}
	
public float TailRotorFailedFactor = 10.0f; // when rotor is failed, apply additonal torque on axis
public SimAirfoil verticalStab;
private float verticalStabAlphaMixFactor = 0.00004f; // mixing yaw torque to the alpha of vertical stablizer
public bool isRotorFailed = false;
private float maxRotorRPM;

	/// <summary>
	/// This is the only place that sets the flag, and nothing in this class clears it again.
	/// </summary>
	void RotorFailed() {
		isRotorFailed = true;
	}
}
