/*
 * Handles pause panel taps. Resume broadcasts GameResume and restores the flight camera. End and
 * restart move the camera first and broadcast GameStop or GameRestart one second later.
 */
using UnityEngine;
using System.Collections;

public class PausePanelScript : MonoBehaviour {
	
	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;

	public IEnumerator TouchTap(string source)
	{
		switch(source)
		{
		case "tapResume":
			FlightEnvironmentObject.BroadcastMessage("GameResume");
			cameraManager.ActiveCamera(0);
			cameraMover.SetCurrentPos(1);
			break;
		case "tapEndGame":
			cameraMover.SetCurrentPos(3);
			yield return new WaitForSeconds (1);
			FlightEnvironmentObject.BroadcastMessage("GameStop");
			break;
		case "tapRestartGame":
			cameraMover.SetCurrentPos(3);
			yield return new WaitForSeconds (1);
			FlightEnvironmentObject.BroadcastMessage("GameRestart");
			break;
		}
		// Unknown sources reach only this zero-second wait and do nothing else.
		yield return new WaitForSeconds(0);
	}
}
