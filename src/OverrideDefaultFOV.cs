/*
 * Three seconds after start, finds the camera named cameraName and replaces the default, maximum
 * and minimum FOV on its CameraZoomController, doing nothing if either is missing.
 */
using UnityEngine;

public class OverrideDefaultFOV : MonoBehaviour
{
	public string cameraName = "cameraAim";
	public float overrideFOV = 20.0f;
	public float overrideMaxFOV = 100.0f;
	public float overrideMinFOV = 20.0f;
	
	void Start ()
	{
		Invoke ("overRideFOV", 3.0f);
	}
	
	void overRideFOV ()
	{
		GameObject go = GameObject.Find (cameraName);
		if (go) {
			CameraZoomController czc = go.GetComponent<CameraZoomController> ();
			if (czc) {
				czc.defaultFOV = overrideFOV;
				czc.maxFOV = overrideMaxFOV;
				czc.minFOV = overrideMinFOV;
			}
		}
	}
}
