using UnityEngine;

public class AimSpotScript : MonoBehaviour {
	
	public SimAircraft simAircraft;
	
	Transform t;
	
	public float fwdFactor = 1f;
	public float rightFactor = 1f;
	public float upFactor = 1f;

	// Use this for initialization
	void Start () {
	
		t = transform;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The marker leads the aircraft along its local ground velocity, scaled per axis.
		t.localPosition = new Vector3(simAircraft.vFuseGndSpeedLocal.x * rightFactor,
										simAircraft.vFuseGndSpeedLocal.y * upFactor,
											simAircraft.vFuseGndSpeedLocal.z * fwdFactor);
		
	}
	
}
