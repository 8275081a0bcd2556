using UnityEngine;
using System.Collections;

/// <summary>
/// Raises and lowers the landing gear when the gear UI button is tapped, or when the game restarts.
/// </summary>
public class SimLandingGear : MonoBehaviour {

public AnimationMixer animationMixer;
public AudioSource gearSoundSource;
public AudioClip gearUpClip;
public AudioClip gearDownClip;
public bool gearDown = true;
private float animationSpeed = 2.5f;
public GameObject[] gearGOs;

void Start() {
	// This throws if no object carries the tag, because FindGameObjectWithTag returns null before
	// GetComponent is called.
	TouchReceiver btnGear = GameObject.FindGameObjectWithTag("uiControlGear").GetComponent<TouchReceiver>();
	if (btnGear) {btnGear.touchEventTarget = gameObject;}	
}
	
void TouchTap(string source) {
	switch(source) {
	case "tapGear":
		// The toggle is broadcast to this object and its children, so every ToggleGear receiver
		// below it flips together.
		BroadcastMessage("ToggleGear");
	break;
	}
}
	
void GameRestart() {
	// A restart always leaves the gear down. Toggling only when the gear is up keeps it from being
	// raised.
	if (gearDown == false) {
		TouchTap("tapGear");
	}
}

public IEnumerator ToggleGear() {
	if (gearDown) {
		//true for up, false for down
		animationMixer.GearUp(true, animationSpeed);
		// gearDown is flipped right away, so a second tap during the wait reverses the gear at
		// once.
		SendMessageUpwards("LandingGearUp", true);
		
		gearDown = false;
		
		gearSoundSource.PlayOneShot(gearUpClip);
		
		// Gear objects are hidden only after the animation finishes, e.g. 10 / 2.5 = 4 seconds,
		// and only if the gear was not lowered again meanwhile.
		yield return new WaitForSeconds(10/animationSpeed);
		if (gearDown == false) {
			foreach (GameObject go in gearGOs) { go.SetActive(false); }
		}
		yield return true;
	} else {
		//true for up, false for down
		animationMixer.GearUp(false, animationSpeed);
		SendMessageUpwards("LandingGearUp", false);
		
		gearDown = true;
		
		gearSoundSource.PlayOneShot(gearDownClip);
		foreach (GameObject go in gearGOs) { go.SetActive(true); }
	}
}
}
