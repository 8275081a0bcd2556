/*
 * Starts the mission from the start panel. The camera stays at position 0 until a tap, which
 * calibrates the accelerometer, moves the camera to position 1 and then broadcasts MissionStart to
 * the flight environment.
 */
using UnityEngine;

public class GameStartPanelScript : MonoBehaviour {
	
	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;
	public NaviText naviText;
	
	
	// Use this for initialization
	void Start () {
		cameraMover.SetCurrentPos(0);
	}
	
	void TouchTap(string source){
	
		FlightEnvironmentObject.BroadcastMessage("AccelerometerCalibrate");
		cameraMover.SetCurrentPos(1);
		FlightEnvironmentObject.BroadcastMessage("MissionStart");
		
	}
	
}
