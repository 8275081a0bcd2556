using UnityEngine;

public class CameraZoomController : MonoBehaviour {
	
	public TouchReceiverZoomPanExtension touchReceiverExt;
	
	private float zoomMag;
	private float fov;
	public float defaultFOV = 60;
	public float maxFOV = 100;
	public float minFOV = 30;
	public Camera childCamera;
	
	// Use this for initialization
	void Start () {
		//pref control
		defaultFOV = PlayerPrefs.GetFloat(Utils.keyViewDefaultFOV);
		
		camera.fieldOfView = defaultFOV;
		fov = camera.fieldOfView;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Positive zoom_mag narrows the view: 50 takes 5 degrees off, clamped to 30..100.
		fov = fov - touchReceiverExt.zoom_mag*0.1f;
		
		fov = Mathf.Max(fov, minFOV);
		fov = Mathf.Min(fov, maxFOV);
		camera.fieldOfView = fov;
		//apply for sub camera as well
		childCamera.fieldOfView = camera.fieldOfView;
	}
	
	void ResetZoom() {
		// Applied on the next FixedUpdate.
		fov = defaultFOV;
	}
}
