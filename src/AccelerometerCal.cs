/*
 * Takes the current device tilt as the new neutral pitch for SimAircraftControl and resets bank to
 * zero.
 */
using UnityEngine;

public class AccelerometerCal : MonoBehaviour {
	
	public SimAircraftControl control;
	
	public float X;
	public float Y;
	
	public GameObject flightENV;

	// Use this for initialization
	void Start () {
	
		flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
	
	}
	
	public void AccelerometerCalibrate(){
		
		if(flightENV){
			flightENV.BroadcastMessage("showText","Control Calibrated!");
		}
		
		Debug.Log("Control Calibrated");
		
		Y = Input.acceleration.y;
		X = 0;
		
		// Clamped to the range -0.75 to 0: a reading of 0.2 gives 0, and -0.9 gives -0.75.
		if(Y > 0){
			Y = 0;
		}
		
		if(Y < -0.75f)
		{
			Y = -0.75f;
		}
		
		control.pitchCalibrate = Y;
		control.bankCalibrate = X;
		
	}
	
	
	
}
