using UnityEngine;

/// <summary>
/// First-order spool model. The RPM eases toward a target, and the exhaust and afterburner visuals
/// follow the RPM.
/// </summary>
public class SimTurbineEngine : MonoBehaviour {

public SimAircraftControl aircraftControl;

public float engineRPM; 
public float targetRPM; 
public bool engineON;

public AudioSource engineSound;
public AudioSource afterburnerSound; 
public Material engineExhaust;
public Renderer afterBurnerRenderer;
public Material afterBurnerMaterial;
public bool useThrottle;

public float engineMaxRPM = 6000; // max engine speed
public float engineMinRPM = 1000;

public float engineUPResponse = 0.25f; // engine accelerate responding speed
public float engineDNResponse = 0.15f; // engine decelerate responding speed

//min and max are sound playing control. pitchFactor and volumneFactor are used in update
public float engineSoundPitchMin = 0.75f;
public float engineSoundPitchMax = 3f;
public float engineSoundPitchFactor = 0.0002f;
public float engineSoundVolumeMin = 0.2f;
public float engineSoundVolumeFactor = 0.0001f;

void Start () {
}

void FixedUpdate () {
	
	// Sound is set from the previous step's RPM, before the spool update.
	float enginePitch = engineSoundPitchMin + engineRPM * engineSoundPitchFactor;
	if (engineSound) { engineSound.pitch = Mathf.Min(enginePitch, engineSoundPitchMax); }
	if (engineSound) { engineSound.volume = engineSoundVolumeMin + engineRPM * engineSoundVolumeFactor; }

		
	if (useThrottle) {
	
		targetRPM = engineMaxRPM * aircraftControl.inputThrottle;		
		
		// Engine-off sets the target to 0; a running engine idles at least at the minimum RPM.
		if (engineON == false) {
			targetRPM = 0;
		}
		
		else if (targetRPM < engineMinRPM) {
			targetRPM = engineMinRPM;
		}

		if (targetRPM > engineRPM) {
			// Each step closes a fraction of the gap. For example, 0.02 * 0.25 = 0.5% per step, so
			// spool-up slows as it nears the target.
			engineRPM = Mathf.Lerp(engineRPM, targetRPM, Time.fixedDeltaTime * engineUPResponse); // engine spool responsing
		} else {
			engineRPM = Mathf.Lerp(engineRPM, targetRPM, Time.fixedDeltaTime * engineDNResponse); // engine spool responsing
		}		

	} else {
		
		if (engineON) {
			engineRPM = Mathf.Lerp(engineRPM, engineMaxRPM, Time.fixedDeltaTime * engineUPResponse); // engine spool responsing
		} else {
			engineRPM = Mathf.Lerp(engineRPM, 0, Time.fixedDeltaTime * engineDNResponse); // engine spool responsing
		}
	}

	// control little thing
	float intensity = ((engineRPM / engineMaxRPM) + Random.Range(0f,0.01f));
	// The floor keeps the exhaust from going fully black. The small random term adds flicker.
	intensity = Mathf.Max(intensity, 0.2f);

	if (engineExhaust != null) {
		engineExhaust.SetColor( "_Color", new Color(intensity,intensity,intensity,1));
	}
	
	// The afterburner appears above about 75% RPM, counting the random jitter.
	if (intensity > .75f && afterBurnerRenderer != null) {
		afterBurnerRenderer.gameObject.SetActive(true);
		if (afterBurnerMaterial)  {afterBurnerMaterial.SetColor( "_TintColor", new Color(intensity,intensity,intensity,1));}
		if (afterburnerSound) {afterburnerSound.volume = 1;}
	} else {
		if (afterBurnerRenderer)  {afterBurnerRenderer.gameObject.SetActive(false);}
		if (afterburnerSound)  {afterburnerSound.volume = 0;}
	}
}

// if engine is failed, then itj will be off during the whole fligt
void EngineFailed() {
	if (engineON) {
		engineON = false;
	}
}

// the engine will be off, but still can to on again
void EngineOff() {
	engineON = false;
}

}
