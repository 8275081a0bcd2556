/*
 * Each frame, deploys the airbrake at low throttle (when useThrottle is set) or at high forward
 * airspeed, and retracts it below a lower speed. SimAircraft adds drag while AirbrakeDeploy is
 * true. The animation runs only when the state changes.
 */
using UnityEngine;

public class SimAutoAirBrake : MonoBehaviour{
	public SimAircraftControl aircraftControl;
	public SimAircraft aircraft;
	public float airbrakeControl;
	public float throttleMinActivate = 0.2f;
	public float airspdMinActivate = 385.83f;
	public float airspdMinDeactivate = 365.83f;
	public bool AirbrakeDeploy = true;
	float animationSpeed = 5;
	public bool useThrottle = true;


    public AnimationMixer animationMixer;
	
	void Update () {
		// Set before the checks below, so airbrakeControl reflects the state from the previous
		// frame.
		if(AirbrakeDeploy == true){
			airbrakeControl = 1;
		}
		else{
			airbrakeControl = 0;
		}
		
		
		
		// Two speed thresholds give hysteresis. Between 365.83 and 385.83 the current state is
		// kept.
		if ((aircraftControl.inputThrottle <= throttleMinActivate && useThrottle == true) || (aircraft.fwdAirspeed >= airspdMinActivate)){
			if(AirbrakeDeploy == false){
				//Deploy airbrake
				if(animationMixer != null)
					animationMixer.AirbrakeDeploy(true, animationSpeed);
				AirbrakeDeploy = true;
			}
		}
		else if ((aircraftControl.inputThrottle <= throttleMinActivate && useThrottle == true) || (aircraft.fwdAirspeed < airspdMinDeactivate)){
			if(AirbrakeDeploy == true){
				//Retract airbrake
				if(animationMixer != null)
					animationMixer.AirbrakeDeploy(false, animationSpeed);
				AirbrakeDeploy = false;
			}
		}
	}
}
