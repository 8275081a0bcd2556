/*
 * Each frame, lowers the flaps below deploySpeed and raises them at or above it. Animation and
 * sound play only when the state changes.
 */
using UnityEngine;

public class SimFlaps : MonoBehaviour{
	public SimAircraft aircraft;
	public float deploySpeed = 128.61f;
	float animationSpeed = 4;
	public bool flapsDown = true;
    public AnimationMixer animationMixer;
    public AudioSource flapsSoundSource;
    public AudioClip flapsUpClip;
    public AudioClip flapsDownClip;
	
	void Update () {
		// A single threshold is used, so the state flips as soon as speed crosses deploySpeed in
		// either direction.
		if (aircraft.fwdAirspeed < deploySpeed){
			if(flapsDown == false){
                animationMixer.FlapsUp(false, animationSpeed);
                flapsDown = true;
                flapsSoundSource.PlayOneShot(flapsDownClip);
			}
		}
		else{
			if(flapsDown == true){
                animationMixer.FlapsUp(true, animationSpeed);				
                flapsDown = false;
                flapsSoundSource.PlayOneShot(flapsUpClip);
			}
		}
	}
}
