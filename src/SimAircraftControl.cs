/*
 * Each physics step, reads pilot input while enabled and turns it into control-surface angles
 * written to the airfoils' alpha_control. Aileron and elevator mix device tilt with keyboard axes,
 * minus calibration, clamped to limits. Rudder and throttle add touch-control output to keyboard
 * axes. When input is disabled, the inputs keep whatever another component, such as the autopilot,
 * writes. Surface angles combine a damping term from body rotation rate with an offset scaled down
 * by airspeed.
 */
using UnityEngine;

public class SimAircraftControl : MonoBehaviour {
    //Input axis names and fuselage conditions
    public SimAircraft aircraft;
    private string AilInputAxis = "Keyboard Ailerons";
    public float AilInputGain = -200.0f;
    private string EleInputAxis = "Keyboard Elevators";
    public float EleInputGain = -2000.0f;
    private float controlSpeedSens = 1.0f;
    private string EleTrimInputAxis = "Keyboard Elevator Trim";
    public LayerMask tesLayerMask;
    //Normal States
    public bool hookReleased = false;
    //Control Gains
    public float bankGain = 0.0f;
    public float bankOffset = 0.0f;
    public float pitchGain = 0.0f;
    public float pitchOffset = 0.0f;
    //Control surfaces and effectors
    public SimAirfoil ailLeft;
    public SimAirfoil ailRight;
    public SimAirfoil eleLeft;
    public SimAirfoil eleRight;
    public SimAirfoil rudder;
    public SimAirfoil[] flaps;
    public string RuddInputAxis = "Keyboard Rudder";
    public float RuddInputGain = -10f;
    public float RuddAilMixFactor = 0f;  
    public float RuddAilMixMaxspeed = 0f;
    public float bankCalibrate = 0;
    public float pitchCalibrate = 0;
    public float rudderCalibrate = 0;
    //Modifiable limits
    public float elevatorLimitMax = 1;
    public float elevatorLimitMin = -1;
    public float aileronLimitMax = 1;
    public float aileronLimitMin = -1;


    //Store pilot input
    public float inputAil = 0f;
    public float inputEle = 0f;
    public float inputRud = 0f;
    private float touchRud = 0f;
    public float inputThrottle = 0f;
    public bool enablePilotInput = true;
    private string throttleInputAxis = "Keyboard Throttle";
    public bool RudderExpo = false;
    public float rudderExpoParam = 2;
    //Touch interface
    public TouchReceiver rudderTouchControl;
    public TouchReceiver throttleTouchControl;
    public bool hasFlap = true;

    //For debugging
    public float v_angle_Forward, v_angle_Right;

	/// <summary>
	/// Needs objects tagged uiControlRudder and uiControlThrottle carrying TouchReceiver.
	/// FixedUpdate reads their output on every step while pilot input is enabled.
	/// </summary>
	void Start () {
        //Searching for UI controls
        this.rudderTouchControl = GameObject.FindGameObjectWithTag("uiControlRudder").GetComponent<TouchReceiver>();
        this.throttleTouchControl = GameObject.FindGameObjectWithTag("uiControlThrottle").GetComponent<TouchReceiver>();
    }
    void FixedUpdate () {

        float airSpeed = aircraft.vFuseAirSpeed.magnitude;
        // When false, inputAil, inputEle, inputRud and inputThrottle are left as other components
        // set them.
        if(enablePilotInput){
            // min(max(x, lo), hi) clamps. For example, tilt 0.8 plus key 0.5 minus 0 calibration
            // is 1.3, which clamps to 1.
            inputAil = Mathf.Min(Mathf.Max(
                Input.acceleration.x + Input.GetAxis(AilInputAxis) - bankCalibrate, 
                aileronLimitMin), aileronLimitMax);
            inputEle = Mathf.Min(Mathf.Max(
                Input.acceleration.y + Input.GetAxis(EleInputAxis) + Input.GetAxis(EleTrimInputAxis) - pitchCalibrate, 
                elevatorLimitMin), elevatorLimitMax);
            if(RudderExpo){
                float currentTouch = (-rudderTouchControl.output.x + Input.GetAxis(RuddInputAxis));                  
                // Inputs beyond 0.45 are multiplied by rudderExpoParam, with no clamp afterwards.
                // At the default of 2, 0.5 becomes 1.0.
                if(Mathf.Abs(currentTouch) > 0.45f)
                    currentTouch *= rudderExpoParam;
                
                // The aileron-to-rudder mix applies only below RuddAilMixMaxspeed, or at every
                // speed when that limit is 0.
                if(airSpeed < RuddAilMixMaxspeed || RuddAilMixMaxspeed == 0)
                    inputRud = currentTouch + inputAil * RuddAilMixFactor;
                else
                    inputRud = currentTouch;
            }else{
                // Only the touch part is smoothed, by 20% per 0.02 s step. The keyboard axis is
                // added unsmoothed.
                touchRud = Mathf.Lerp(touchRud, -rudderTouchControl.output.x, Time.fixedDeltaTime * 10);
                inputRud = touchRud + Input.GetAxis(RuddInputAxis);
            }
            inputThrottle = throttleTouchControl.output.y + Input.GetAxis(throttleInputAxis);
        }


        //airspeed and control speed sens to the control feedback gain
        bankOffset = inputAil * AilInputGain / ((airSpeed + 1) * controlSpeedSens);
        pitchOffset = inputEle * EleInputGain / ((airSpeed + 1) * controlSpeedSens);


        //Translate control signals to surface input for all surfaces
        //ailerons
        Vector3 v_angle_Relative = transform.InverseTransformDirection(aircraft.myRigid.angularVelocity);
        this.v_angle_Forward = v_angle_Relative.z;
        this.v_angle_Right = v_angle_Relative.x;
        if(ailLeft)
            ailLeft.alpha_control = -v_angle_Forward * bankGain + bankOffset;
        
        if(ailRight)
            ailRight.alpha_control = -ailLeft.alpha_control;


        //horizontal stab.
        if(eleLeft)
            eleLeft.alpha_control = v_angle_Right * pitchGain + pitchOffset;
        
        if(eleRight)
            eleRight.alpha_control = eleLeft.alpha_control;
                

        //rudder
        if (rudder)
            rudder.alpha_control = inputRud * RuddInputGain;
        


    }
}
