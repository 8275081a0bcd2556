/*
 * Turns pan and zoom amounts from a tagged touch pad into rotation and uniform scale of this mount
 * each physics step. Pan accumulates into x and y, which are clamped and added to the starting
 * angles saved in Start. Zoom changes the scale within minScale and maxScale, and ResetZoomPan
 * returns the angles and scale to their starting values.
 */
using UnityEngine;

public class CameraMountZoomPan : MonoBehaviour {
	
	private TouchReceiverZoomPanExtension touchReceiverExt;
	public string touchReceiverExtTag = "uiZoomPanPad";
	
	public bool reverseX = false;
	public bool reverseY = false;
	public bool enableZoom = true;
	public float OffsetX;
	public float OffsetY;
	private Transform t;
	private float rotationXSense = 5;
	private float rotationYSense = -5;
	private float zoomSense = -0.003f;
	public float maxScale = 10; public float minScale = 0.35f;
	public float defaultScale = 0.5f;
	public float x = 0, y = 0;
	
	public Vector3 v3Org = Vector3.zero;
	public float maxX = 90; public float maxY = 3600;
	
	void Start () {
		//pref control
		rotationXSense = PlayerPrefs.GetFloat(Utils.keyViewPanXSense);
		// Sensitivities come from saved preferences and replace the field defaults; a missing key
		// yields 0.
		rotationYSense = PlayerPrefs.GetFloat(Utils.keyViewPanYSense);
		zoomSense = PlayerPrefs.GetFloat(Utils.keyViewPanZoomSense);
		touchReceiverExt = GameObject.FindGameObjectWithTag(touchReceiverExtTag).GetComponent<TouchReceiverZoomPanExtension>();
		t = transform;
		v3Org = t.localEulerAngles;
		t.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
	}
	
	void FixedUpdate () {
		float x_Sense = rotationXSense;
		float y_Sense = rotationYSense;
		
		if (reverseX) {
			x_Sense = -x_Sense;
		}
		
		if (reverseY) {
			y_Sense = -y_Sense;
		}
		
		// panY drives pitch x and panX drives yaw y. With a sense of 5 and panX 2, y grows by 10
		// degrees per step.
		x = x + touchReceiverExt.panY*y_Sense;
		y = y + touchReceiverExt.panX*x_Sense;
		
		if (x > maxX) x = maxX;
		if (x < -maxX) x = -maxX;
		if (y > maxY) y = maxY;
		if (y < -maxY) y = -maxY;
		
		//use orginal angles..
		t.localEulerAngles = new Vector3(v3Org.x + x, v3Org.y + y, 0);
		
		if (enableZoom) {
			//zoom
			float newScale = (t.localScale.x + touchReceiverExt.zoom_mag*zoomSense);
			// Scale moves by zoom_mag times zoomSense. From scale 0.5, with zoom_mag 100 and sense
			// -0.003, it would drop to 0.2 and is clamped to 0.35.
			if (newScale < minScale) {
				newScale = minScale;
			}
			if (newScale > maxScale) {
				newScale = maxScale;
			}
			t.localScale = new Vector3(newScale,newScale,newScale);
		}
		
	}
	
	public void ResetZoomPan() {
		if (t) {
			t.localEulerAngles = v3Org;
			x = 0;
			y = 0;
			t.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
		}
	}
}
