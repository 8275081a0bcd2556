/*
 * While activated, overrides SimAircraftControl's inputs each frame and disables pilot input.
 * Throttle corrects the error to a held altitude, less vertical speed. Elevator corrects the
 * airspeed error. Rudder turns toward a target position or a held heading, less yaw rate. Aileron
 * acts on bank angle against sideways ground speed. Every output is clamped. A tagged touch button
 * sends TouchTap, which broadcasts StartAutoPilot or StopAutoPilot through the parent hierarchy
 * and shows a status text.
 */
using UnityEngine;

public class SimHeliAutoPilot : MonoBehaviour {
    //Inspector fields
    public bool activate;
    //Inspector debug fields
    public SimAircraft simAircraft;
    public SimAircraftControl simAircraftControl;
    public float aircraftASL;
    public float aircraftAirSpeed;
    public float aircraftHeading;

    public float setAGL;
    public float setAirSpeed;
    public float setHeading;
    
    public float outPitch, outRoll, outThrottle, outYaw;

    public float gainThrottle = 1;
    public float gainPitch = 0.01f;
    public float gainRoll = 0.01f;
    public float gainYaw = 0.01f;

    public float limitCyclicControl = 1f;
    public float limitThrottleMin = 0f;
    public float limitThrottleMax = 1f;
    public float limitYaw = 0.25f;
    
    public Vector3 posTarget;

    float APmaxAirSpeed = 75;
    public float APhoverAirspeed = 20;
    //Helper variables
    TouchReceiver btnAuto;
    GameObject flightENV;
    Transform t, tHeadingRef;
	void Start () {
        // A child transform is aimed at the target or the set heading and serves as the heading
        // reference.
        tHeadingRef = new GameObject("tHeadingRef").transform;
        tHeadingRef.parent = transform;
        tHeadingRef.localPosition = Vector3.zero;
        t = transform;
        //Look for Touch Control and assign 
        btnAuto = GameObject.FindGameObjectWithTag("uiControlAuto").GetComponent<TouchReceiver>();
        //Point the button event target to this object
        btnAuto.touchEventTarget = this.gameObject;
        //Look for the text output to screen
        flightENV  = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	void Update () {
        aircraftASL = simAircraft.altitude;
        aircraftAirSpeed = simAircraft.fwdAirspeed;
        aircraftHeading = t.eulerAngles.y;
        //If autopilot is not activated, return the flight control to pilot then return
        if(!activate){
            // Hands control back every frame while inactive.
            simAircraftControl.enablePilotInput = true;
            return;
        }
        simAircraftControl.enablePilotInput = false;
        //Do all the calculations and control the helicopter
        outThrottle = Mathf.Min(Mathf.Max(
            (setAGL - aircraftASL - simAircraft.verticalSpeed) * gainThrottle, 
                limitThrottleMin), limitThrottleMax);
        simAircraftControl.inputThrottle = outThrottle;  

        // With a set speed of 20, an actual speed of 10 and gain 0.01, the elevator input is 0.1.
        outPitch = Mathf.Min(Mathf.Max(
            (setAirSpeed - aircraftAirSpeed) * gainPitch, -limitCyclicControl), limitCyclicControl);
        simAircraftControl.inputEle = outPitch;
        //Orient the heading reference and calculate the heading error
        if(posTarget.magnitude != 0){
            tHeadingRef.LookAt(posTarget);
        }else{
            tHeadingRef.eulerAngles = new Vector3(0, setHeading, 0);
        }
        // The Utils.ContAngle result between the reference and aircraft forward directions, minus
        // world yaw rate, times gainYaw, clamped to ±limitYaw.
        outYaw = Mathf.Min(Mathf.Max(
            (Utils.ContAngle(tHeadingRef.forward, t.forward, t.up) - simAircraft.vFuseAngular.y)
                * gainYaw, -limitYaw), limitYaw);
        
        simAircraftControl.inputRud = -outYaw;
            
        // Drives bank toward a value set by local sideways ground speed, clamped like pitch.
        outRoll = Mathf.Min(Mathf.Max(
            (simAircraft.bankAngle - simAircraft.vFuseGndSpeedLocal.x) * gainRoll, 
                -limitCyclicControl), limitCyclicControl);
        simAircraftControl.inputAil = outRoll; 
	}
    /// <summary>
    /// Holds the current heading, altitude and airspeed, capped at 75. Speeds at or below
    /// APhoverAirspeed become 0, so 18 becomes 0 and 90 becomes 75.
    /// </summary>
    void StartAutoPilot(){
        setHeading = simAircraft.transform.eulerAngles.y;
        setAGL = simAircraft.altitude;
        setAirSpeed = Mathf.Min(simAircraft.fwdAirspeed, APmaxAirSpeed);
        if(setAirSpeed <= APhoverAirspeed)
            setAirSpeed = 0;
        activate = true;
    }
    void StopAutoPilot(){
        activate = false;
    }
    //---Touch Control Sensor-------------
    void TouchTap(string source){
        // Toggles the autopilot. Broadcasting from the parent reaches this component and any
        // sibling listeners.
        if(source == "tapAuto"){
            if(activate){
                transform.parent.BroadcastMessage("StopAutoPilot");
                flightENV.BroadcastMessage("showText", "Auto Pilot OFF");
            }
            else{
                transform.parent.BroadcastMessage("StartAutoPilot");
                flightENV.BroadcastMessage("showText", "Auto Pilot ON");                
            }
        }
    }
}
