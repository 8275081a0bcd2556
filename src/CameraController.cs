using UnityEngine;

public class CameraController : MonoBehaviour {
	
	/// <summary>
	/// Toggles the listener together with the camera so the listener follows the active view.
	/// </summary>
	public void EnableCamera() {
		AudioListener audioListener = gameObject.GetComponent("AudioListener") as AudioListener;
		
		if (audioListener) {
			audioListener.enabled = true;
		}
		camera.enabled = true;
	}
	
	public void DisableCamera() {
		AudioListener audioListener = gameObject.GetComponent("AudioListener") as AudioListener;
		
		if (audioListener) {
			audioListener.enabled = false;	
		}
		camera.enabled = false;
	}
	
	/// <summary>
	/// With the GUILayer off, this camera does not draw GUITexture or GUIText elements.
	/// </summary>
	public void IgnoreGUILayer() {
		GUILayer guiLayerScript = GetComponent<GUILayer>();
		//ignore GUILayer to render GUITexture igored.
		guiLayerScript.enabled = false;
	}
}
