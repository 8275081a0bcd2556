/*
 * Maps aircraft control inputs onto animation clips of target. Start sets each named clip to blend
 * at speed zero, so FixedUpdate can scrub its time directly. Elevator, aileron, rudder, throttle
 * and suspension clips follow the inputs each step. Gear, flaps and airbrakes play through
 * PlayAnimationToggle and are stopped at either end by animationLimitControl.
 */
using UnityEngine;

public class AnimationMixer : MonoBehaviour {
	
	public Animation target;
	
	public SimAircraftControl aircraftControl;
	
	public SimAircraft aircraft;

	public bool hasGear;
	public bool hasFlaps;
	public bool hasAirbrakes;
	public bool hasCanopy;
	
	public string[] suspensionClipNames;
	public SuspensionAnimator[] suspensionAnimators;
	
	public SimAutoAirBrake airbrake;

	public float elevatorSense = -20;
	public float aileronSense = -20;
	
	public float elevatorSmooth = 10;
	public float aileronSmooth = 10;
	
	public bool hasRudder = true;
	
	/// <summary>
	/// Kept at 1 or more, so the rudder sensitivity 100/aircraftSpd never divides by zero.
	/// </summary>
	float aircraftSpd = 1;
	
	// Use this for initialization
	void Start () {
		
		
		
		prepareAnimation("elevator",AnimationBlendMode.Blend);
		prepareAnimation("aileron",AnimationBlendMode.Blend);
		if(hasRudder){
			prepareAnimation("rudder",AnimationBlendMode.Blend);
		}
		prepareAnimation("throttle",AnimationBlendMode.Blend);
		
		if(hasGear){
			prepareAnimation("gear",AnimationBlendMode.Blend);
		}
		
		if(hasFlaps){
			prepareAnimation("flaps",AnimationBlendMode.Blend);
		}
		
		if(hasAirbrakes){
			prepareAnimation("airbrakes",AnimationBlendMode.Blend);
		}
		
		if(hasCanopy){
			prepareAnimation("canopy",AnimationBlendMode.Blend);
		}
		
		foreach(string clipName in suspensionClipNames){
			prepareAnimation(clipName,AnimationBlendMode.Blend);
		}
		
		
		
		if(!hasGear){
			// FindGameObjectWithTag returns only active objects; without gear, the gear UI control
			// is hidden.
			GameObject.FindGameObjectWithTag("uiControlGear").SetActive(false);
		}
		
	}
	
	void FixedUpdate () {
		
		if(aircraft){
			aircraftSpd = Mathf.Max(aircraft.fwdGndspeed,1f);
		}
		
		animateTarget("elevator",elevatorSense, elevatorSmooth, aircraftControl.inputEle, true);
		animateTarget("aileron", aileronSense, aileronSmooth,aircraftControl.inputAil, true);
		animateTarget("throttle", 10, 10, aircraftControl.inputThrottle, false);
		
		if(hasRudder){
			// Rudder sensitivity falls with speed: 100 at speed 1 or below, 2 at speed 50.
			animateTarget("rudder",100/aircraftSpd, 10, aircraftControl.inputRud, true);
		}
		
		if(hasFlaps){
			animationLimitControl("flaps");
		}
		
		if(hasGear){
			animationLimitControl("gear");
		}
		
		if(hasAirbrakes){
			animationLimitControl("airbrakes");
		}
		
		for(int i=0; i<suspensionAnimators.Length;i++){
			animateTarget(suspensionClipNames[i],10,10,suspensionAnimators[i].suspensionOutput,false);
		}
		
	}
	
	
	public void GearUp(bool status, float speed){
		// Status true plays the clip backwards toward time 0, and flaps work the same way, while
		// airbrakes play forwards on true.
		PlayAnimationToggle("gear",speed, !status);
		
	}
	
	public void FlapsUp(bool status, float speed){
		
		PlayAnimationToggle("flaps",speed, !status);
	}
	
	public void AirbrakeDeploy(bool status, float speed){
		PlayAnimationToggle("airbrakes",speed, status);
	}
	
	public void PlayAnimationToggle(string clipName, float speed, bool reverse){
		
		if(reverse){
			speed = -speed;
		}
		
		target[clipName].speed = speed;
		target.Blend(clipName);
		
	}
	
	void prepareAnimation(string animationName,AnimationBlendMode blend){
		
		target[animationName].blendMode = blend;
		target.Blend(animationName);
		
		// Speed zero freezes playback, so time changes only when set directly.
		target[animationName].speed = 0;
		
	}
	
	void animateTarget(string clipName, float sens, float smooth, float controlInput, bool directional){
		
		float clipTime;
		
		// A neutral directional input lands at mid-clip: with length 2 and sensitivity -20, an
		// input of -0.025 gives 0.5 + 1 = 1.5.
		if(directional){
			// Control input direction response: -1(0%)->0(50%)->+1(100%)
			// Where else: 0(0%)->0.5(50%)->1(100%)
			clipTime = controlInput*sens + target[clipName].length/2;
		}
		else{
			// Control input direction response: 0(0%)->0.5(50%)->+1(100%)
			// Where else: 0(0%)->0.5(50%)->1(100%)
			clipTime = controlInput*sens;
		}
		
		// The result is clamped to the clip, then time moves toward it by deltaTime times smooth
		// of the gap, which is 0.2 at 0.02 s with 10.
		if(clipTime < 0){
			clipTime = 0;
		}
		
		if(clipTime > target[clipName].length){
			clipTime = target[clipName].length;
		}
		
		target[clipName].time = Mathf.Lerp(target[clipName].time, clipTime, Time.deltaTime*smooth);
		
	}
	
	void animationLimitControl(string clipName){
		
		// Toggled clips keep playing, so time is clamped and speed zeroed once either end is
		// passed.
		if(target[clipName].time < 0){
			target[clipName].speed = 0;
			target[clipName].time = 0;
		}
		
		if(target[clipName].time > target[clipName].length){
			target[clipName].speed = 0;
			target[clipName].time = target[clipName].length;
		}
		
	}
	
}
