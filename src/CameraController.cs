using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public float shakeScale = 0.05f;
	private float shakeTime;
	private float shakeDuration;
	private float shakeValue;
	private Vector3 shakeOffset;
	
	/// <summary>
	/// A half-second shake of the camera, its size scaled by val and fading out.
	/// </summary>
	public void ShakeCamera(float val) {
		StartShake(val, 0.5f);
	}
	
	public void ShakeCameraInOneSecond(float val) {
		StartShake(val, 1f);
	}
	
	void StartShake(float val, float duration) {
		shakeValue = val;
		shakeDuration = duration;
		shakeTime = duration;
	}
	
	void LateUpdate() {
		if (shakeTime <= 0) {
			return;
		}
		shakeTime -= Time.deltaTime;
		// The previous frame's offset is taken back first, so the camera ends where it started.
		transform.localPosition -= shakeOffset;
		shakeOffset = shakeTime > 0 ? Random.insideUnitSphere * shakeValue * shakeScale * shakeTime / shakeDuration : Vector3.zero;
		transform.localPosition += shakeOffset;
	}
	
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
