/*
 * A simple proportional autopilot that holds the altitude, airspeed and wings-level state captured
 * when it is switched on. Each frame, Update reads the aircraft's telemetry. While inactive, it
 * hands control back to the pilot. While active, it blocks pilot input and writes clamped
 * elevator, throttle and aileron values into SimAircraftControl. A tap on the button tagged
 * uiControlAuto broadcasts StartAutoPilot or StopAutoPilot through the parent object and shows a
 * status text in the flight environment.
 */
using UnityEngine;

public class SimPlaneAutoPilot : MonoBehaviour {

public bool activate = false;
public SimAircraft simAircraft;
public SimAircraftControl simAircraftControl;

public float aircraftASL = 0;
public float aircraftAirSpeed = 0;
public float aircraftHeading = 0;

public float setAGL = 0;
public float setAirSpeed = 0;
public float setHeading = 0;

public float outPitch = 0;
public float outRoll = 0;
public float outThrottle = 0;
public float outYaw = 0;

public float limitThrottleMin = 0;

public Vector3 posTarget;

TouchReceiver btnAuto;
GameObject flightENV;
Transform t;
Transform tHeadingRef;

public float gainThrottle = 1;
public float gainPitch = 0.01f;
public float gainRoll = 0.01f;
public float gainYaw = 0.01f;

public float limitStickControl = 0.2f;
public float limitThrottleMax = 1.0f;

public float APmaxAirSpeed = 200f;

/// <summary>
/// Needs objects tagged uiControlAuto and FlightEnvironment in the scene, and registers this object
/// as the target for the button's touch events.
/// </summary>
void Start () {

	tHeadingRef = new GameObject("tHeadingRef").transform;
	tHeadingRef.parent = transform;
	tHeadingRef.localPosition = Vector3.zero;
	
	
	t = transform;
	
	btnAuto = GameObject.FindGameObjectWithTag("uiControlAuto").GetComponent<TouchReceiver>();
	btnAuto.touchEventTarget = gameObject;
	
	flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
}

void Update () {
	aircraftASL = simAircraft.altitude;
	aircraftAirSpeed = simAircraft.fwdAirspeed;
	aircraftHeading = t.eulerAngles.y;
	
	// Restores pilot input on every inactive frame, so turning the autopilot off takes effect on
	// the next Update.
	if (!activate) { //auto pilot inactivate
		simAircraftControl.enablePilotInput = true;
		return;
	}

	// auto pilot activate : disable all other device input
	simAircraftControl.enablePilotInput = false;
		
	// The error includes vertical speed, which damps the climb. With a target of 500, an altitude
	// of 480 and a climb of 5, (20 − 5) × 0.01 gives 0.15, within the ±0.2 limit.
	outPitch = Mathf.Min(Mathf.Max((setAGL - aircraftASL - simAircraft.verticalSpeed) * gainPitch, -limitStickControl), limitStickControl);

	simAircraftControl.inputEle = -outPitch; // inverse protection

	// Throttle is proportional to the speed shortfall and clamped to [0, 1]: a 2-unit shortfall
	// with a gain of 1 already gives 1, and being too fast gives 0.
	outThrottle = Mathf.Min(Mathf.Max((setAirSpeed - aircraftAirSpeed) * gainThrottle, limitThrottleMin), limitThrottleMax);

	simAircraftControl.inputThrottle = outThrottle;
	
	// Bank angle minus the sideways ground speed, scaled and clamped to ±0.2, drives the ailerons
	// towards wings level with no drift.
	outRoll =  Mathf.Min(Mathf.Max((simAircraft.bankAngle - simAircraft.vFuseGndSpeedLocal.x) * gainRoll, -limitStickControl), limitStickControl);
		
	simAircraftControl.inputAil = outRoll;

}
	

	

/// <summary>
/// Captures the current state as the targets, with the airspeed target capped at APmaxAirSpeed,
/// e.g. 250 becomes 200.
/// </summary>
void StartAutoPilot() {
	setHeading = simAircraft.transform.eulerAngles.y;
	setAGL = simAircraft.altitude;
	setAirSpeed = Mathf.Min(simAircraft.fwdAirspeed, APmaxAirSpeed);
	activate = true;
}

void StopAutoPilot() {
	activate = false;
}

/// <summary>
/// Broadcasting from the parent reaches this component and any siblings that handle these messages,
/// and activate is flipped there.
/// </summary>
void TouchTap(string source) {
	switch(source) {
	case "tapAuto":
		if (activate) {
			t.parent.BroadcastMessage("StopAutoPilot");
			flightENV.BroadcastMessage("showText", "Auto Pilot OFF");
		} else {
			t.parent.BroadcastMessage("StartAutoPilot");
			flightENV.BroadcastMessage("showText", "Auto Pilot ON");			
		}
	break;
	}
}

}
