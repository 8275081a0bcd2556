using UnityEngine;

public class CameraMountBodyMove : MonoBehaviour {
	
	private float turnAngle;
	private Transform t;
	public float fwdSense = 0.0025f;
	public float upSense = 0.0025f;
	public float fwdLimit = 0.21f;
	public float upLimit = 0.075f;
	public float smooth = 4;
	
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//angle -180 to 180
		turnAngle = t.localEulerAngles.y;
		
		//avoid inconsistent angle when passing by 360 and restart at 0
		if (t.localEulerAngles.y > 180) {
			// Maps 0..360 to -180..180, so a slight left turn reads as -5 and not 355.
			turnAngle = t.localEulerAngles.y - 360;
		}
		else {
			turnAngle = t.localEulerAngles.y;
		}
		
		// At 40 degrees x is 0.1, and y is capped at 0.075. z is kept. Eases toward that by
		// deltaTime*smooth per step.
		t.localPosition = Vector3.Lerp(t.localPosition, new Vector3(
			Mathf.Min(Mathf.Max(turnAngle*fwdSense,-fwdLimit),fwdLimit),
			Mathf.Min(Mathf.Max(Mathf.Abs(turnAngle*upSense),0),upLimit),
			t.localPosition.z
			),
			Time.deltaTime * smooth
		);
	}
}
