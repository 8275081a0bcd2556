using UnityEngine;

/// <summary>
/// Auto-brakes a wheel: maxBrakeTorque applies when throttle is at or below its threshold and
/// airspeed is at or below maxAirspeed, otherwise minBrakeTorque applies.
/// </summary>
public class WheelBrake : MonoBehaviour 
{
	public SimAircraft aircraft;
	public SimAircraftControl aircraftControl;
	public WheelCollider wc;
	
	public float maxBrakeTorque=250;
	public float minBrakeTorque=0;

	public float throttle_min_activated =0.1f;// throttle below this will activate auto break

	private TouchReceiver touchBrakeButton;

	public float targetBrakeTorque;

	public float brakeSense=1;

	public float maxAirspeed=25;// cut off brake
	
	void FixedUpdate()
	{
		// Eases toward the target set in the previous step; with brakeSense 1 and a 0.02 s step it
		// closes 2% of the gap each step.
		wc.brakeTorque = Mathf.Lerp(wc.brakeTorque,targetBrakeTorque,Time.deltaTime * brakeSense);
		
		if(aircraftControl.inputThrottle <= throttle_min_activated && aircraft.fwdAirspeed<=maxAirspeed)
		{
			targetBrakeTorque = maxBrakeTorque;
		}
		else 
		{
			targetBrakeTorque = minBrakeTorque;
		}
	}
}
