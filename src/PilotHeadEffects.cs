/*
 * Sways a head transform using the aircraft's motion and attitude. FixedUpdate turns the change in
 * ground speed into an acceleration, and Update turns that into a clamped, smoothed offset and a
 * tilt added to the starting pose.
 */
using UnityEngine;

public class PilotHeadEffects: MonoBehaviour {
	public SimAircraft acf;
	
	public float side_move_gain = 0.005f;
	public float side_move_limit = 0.1f;
	public float forward_move_gain = 0.02f;
	public float forward_move_limit = 0.1f;
	public bool useHeadRot = true;
	public bool useBodySlide = true;
	
	
	private Transform t;
	public Vector3 orgPos;
	public Vector3 orgAng;

	public Vector3 pos;
	public Vector3 ang;
	
	private Vector3 prevSpeed;
	private Vector3 accel;
	
	void Start () {
		t = transform;
		orgPos = t.localPosition;
		orgAng = t.localEulerAngles;
		
		// The component stays disabled unless the head-nod preference is nonzero, and a missing
		// key reads as 0.
		if(PlayerPrefs.GetInt(Utils.keyEnableHeadNod)==0) {
			this.enabled = false;
		} else {
			this.enabled = true;
		}
		
	}
	
	void FixedUpdate () {
		accel = (acf.vFuseGndSpeedLocal - prevSpeed)/Time.deltaTime;
		prevSpeed = acf.vFuseGndSpeedLocal ;
		
	}
	
	void Update () {
		if(useBodySlide)
		{
			// For example, accel.x of 10 with gain 0.005 gives 0.05, which is inside the 0.1
			// limit.
			pos.x = Mathf.Min(Mathf.Max(accel.x * side_move_gain,-side_move_limit),side_move_limit);
			pos.z = Mathf.Min(Mathf.Max(-accel.z * forward_move_gain,-forward_move_limit),forward_move_limit);
		
			// Each frame moves the head a deltaTime*4 fraction of the way toward the target.
			t.localPosition = Vector3.Lerp(t.localPosition,pos+orgPos,Time.deltaTime*4);
		}
		
		if(useHeadRot){		
			ang.z = -acf.bankAngle*.25f;
			ang.x =  acf.pitchAngle*.5f;
			t.localEulerAngles = ang + orgAng;
		}
	}
}
