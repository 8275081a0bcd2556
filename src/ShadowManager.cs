using UnityEngine;

public class ShadowManager : MonoBehaviour
{
	public SimAircraft simAircraft; //only copy data
	public Projector shadowProjector;
	private Transform t;
	private RaycastHit hit;
	public float maxShadowAGL = 10.0f;
	
	/// <summary>
	/// With blob shadows off, the projector stays disabled and is never polled.
	/// </summary>
	void Start ()
	{
		t = transform;
		if (PlayerPrefs.GetInt (Utils.keyDrawBlobShadow) == 1)
			InvokeRepeating ("SlowUpdate", 0, 0.5f);
		else
			shadowProjector.enabled = false;
	}
	
	void SlowUpdate ()
	{
		// Hidden above maxShadowAGL; the downward ray uses the same distance, so both use one
		// height limit.
		if (simAircraft.altitudeAGL > maxShadowAGL) {
			shadowProjector.enabled = false;
		} else {
			if (Physics.Raycast (t.position, Vector3.down, out hit, maxShadowAGL, -0x08000000)) {//hit
				//heli is over a terrain
				shadowProjector.ignoreLayers = (1 << 27) - 1; 
			} else {//not hit
				//heli is not over a terrain
				shadowProjector.ignoreLayers = -273;
			}
			shadowProjector.enabled = true;
		}
	}
}
