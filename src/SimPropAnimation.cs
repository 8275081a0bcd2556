/*
 * Drives the propeller animation speed from engine RPM plus a share of ground speed, and swaps the
 * spinning and static propeller meshes at a threshold.
 */
using UnityEngine;

public class SimPropAnimation : MonoBehaviour {

public SimAircraft aircraft;
public SimTurbineEngine propEngine;
	
public Animation propAnimation;
public AnimationClip propAnimationClip;
public Renderer[] propSpinRender;
public Renderer[] propStaticRender;

public float propRPM;
public float propMaxRenderStaticRPM = 100;
public float propAnimationFactor = 0.75f;

/// <summary>
/// The prop clip plays in blend mode so it can run alongside other clips on the same Animation.
/// </summary>
void Start () {	
	propAnimation[propAnimationClip.name].blendMode = AnimationBlendMode.Blend;
	propAnimation.Blend(propAnimationClip.name);
}
	
void Update () {
	
	// With the engine off and a ground speed of 30, the prop RPM is 0 + 120 = 120, which is above
	// the threshold of 100, so the spinning meshes are shown.
	propRPM = propEngine.engineRPM + (aircraft.fwdGndspeed*4); // simulate airspeed affect 
	
	propAnimation[propAnimationClip.name].speed = propAnimationFactor * propRPM;
			
		if (propRPM > propMaxRenderStaticRPM ) {
			foreach(Renderer rend in propSpinRender) { rend.enabled = true; }
			foreach(Renderer rend in propStaticRender) { rend.enabled = false; }
		} else {
			foreach(Renderer rend in propSpinRender) { rend.enabled = false; }
			foreach(Renderer rend in propStaticRender) { rend.enabled = true; } 	
		}	
	
}

}
