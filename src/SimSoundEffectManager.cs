/*
 * Scales the volume and pitch of a wind sound with the aircraft's forward airspeed.
 */
using UnityEngine;

public class SimSoundEffectManager : MonoBehaviour {

public SimAircraft aircraft;
public AnimationMixer animationMixer;
public AudioSource wind;
private float airspeed;

private float wind_vol_factor = 0.01f;
private float wind_pitch_factor = 0.001f;

private float wind_pitch_min = 0.75f; // this is the min in sound source
private float wind_pitch_max = 2.5f;

void Update () {
	
	// Without an aircraft, the airspeed from the last frame is kept.
	if (aircraft) {
		airspeed = aircraft.fwdAirspeed;
	} 
	
	
	if (wind) {
		// At an airspeed of 100, the pitch is 0.85 and the volume 1. The pitch reaches its cap of
		// 2.5 at an airspeed of 1750.
		float pitch = (airspeed * wind_pitch_factor) + wind_pitch_min;
		wind.volume = airspeed * wind_vol_factor ;
		wind.pitch = Mathf.Min(pitch, wind_pitch_max);
	}	
	
}
}
