using UnityEngine;

public class FlareRenderOnFog : MonoBehaviour {
	public LensFlare lensFlare;
	
	// update is called once per frame
	void Update () {
		//check if it's indoor, not rendering the lens flare...
		if (RenderSettings.fog) {
			// render flare positioning effect
			lensFlare.enabled = true; 
		}
		else {			
			//turn off the lens flare, don't need to override the flare position. to be efficient.
			lensFlare.enabled = false;
		}
	}
}
