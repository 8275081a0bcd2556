using UnityEngine;

public class SuoerSonicEffect : MonoBehaviour {

	public SimAircraft aircraft;

	float aircraftSpeed;
	public bool isSuperSonic;
	/// <summary>
	/// Speed in metres per second, compared with fwdAirspeed.
	/// </summary>
	float superSonicSpeed=343;// speed of sound

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		aircraftSpeed = aircraft.fwdAirspeed;

		// Sound and camera shake play once on crossing the limit; isSuperSonic resets only after
		// dropping below it.
		if(aircraftSpeed >= superSonicSpeed && !isSuperSonic)
		{
			isSuperSonic = true;

			audio.Play();

			Camera.main.BroadcastMessage("ShakeCamera",5f);
		}
		
		if(aircraftSpeed < superSonicSpeed)
		{
			isSuperSonic = false;
		}

	}
}
