using UnityEngine;

/// <summary>
/// Reads a TouchReceiver panel each physics step. With one finger, the change in the panel's output
/// becomes panX and panY. With two, the change in distance between the touch points becomes
/// zoom_mag. Zero panel output resets everything. Scroll-wheel zoom applies only while useMouse is
/// set.
/// </summary>
public class TouchReceiverZoomPanExtension : MonoBehaviour {

	public TouchInput touchInput;

	public TouchReceiver touchPanel;

	float panSense = 50;

	public float panX;
	public float panY;

	float X;
	float Y;

	float prevX;
	float prevY;

	float zoomSense = 2;
	
	public float zoom_mag;

	float prevDistance;

	bool useMouse=false;

	bool firstTime=true;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate ()
	{
		if(touchPanel.output.magnitude > 0)
		{
			if(touchInput.touchCount == 1)
			{
				X = touchPanel.output.x;
				Y = touchPanel.output.y;

				firstTime=true;

				// Pan is the per-step change times 50, so output moving from 0.10 to 0.12 gives 1.
				panX =  (X-prevX) * panSense;
				panY =  (Y-prevY) * panSense;

				prevX = X;
				prevY = Y;

				zoom_mag=0;
			}
			else if(touchInput.touchCount == 2)
			{
				float distance = Vector2.Distance(touchInput.touchPoints[0].pos2,
				                                  touchInput.touchPoints[1].pos2) * zoomSense;

				// The first two-finger step only records the distance, so zoom starts at 0 instead
				// of jumping by the whole finger spread.
				if(firstTime)
				{
					prevDistance=distance;
				}

				firstTime=false;

				// Pinching only zooms: the view stops panning while two fingers are down.
				panX = 0;
				panY = 0;
				
				zoom_mag =  distance-prevDistance ;
				
				prevDistance=distance;
			}
		}
		else 
		{
			X=0;
			Y=0;
			prevX = 0;
			prevY = 0;

			panX = 0;
			panY = 0;
			
			if(!useMouse)
			{
				zoom_mag=0;
			}
			else
			{
				// Mouse zoom eases back toward zero rather than stopping at once.
				zoom_mag = Mathf.Lerp(zoom_mag,0,Time.deltaTime * 10);
			}

			firstTime=true;
		}
	}
	
	void Update ()
	{
		if(useMouse)
		{
			if( Input.GetAxis("Mouse ScrollWheel")<0 ) // back
			{
				zoom_mag = zoom_mag - 5;
			}
			
			if( Input.GetAxis("Mouse ScrollWheel")>0) // forward
			{
				zoom_mag = zoom_mag + 5;
			}
		}
	}
}
