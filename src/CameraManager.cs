/*
 * Switches among a list of camera controllers in response to tap messages, resetting the player's
 * zoom and pan on each switch. It also relays reset, shake and mute requests to the controllers by
 * broadcast message.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	public CameraController[] cameraControllers;
	
	/// <summary>
	/// Position of the active camera in cameraControllers; it wraps to 0 past the end, so with
	/// three cameras successive taps give 1, 2, 0, 1.
	/// </summary>
	public int index = 0;
	private GameObject player;
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		Resources.UnloadUnusedAssets();
	}
	
	//TouchReceiver message
	void TouchTap(string source) {
		// The player may spawn after Start, so it is looked up again here; taps before any Player
		// exists do nothing.
		if (player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
			if (player == null) {
				return;
			}
		}
		
		switch (source) {
			case "tapView":
				index++;
		
				if (index >= cameraControllers.Length) {
					index = 0;	
				}
				ActiveCamera(index);
				break;
			case "tapZoomPan":
				player.BroadcastMessage("ResetZoomPan");
				ResetViewAllCamera();
				break;
		}
	}
	
	public void ActiveCamera(int index) {
		//camera manager can be used independently, or in a player..
		//so when picking up by player, need to check if player is droping.
		if (player == null) {
			return;	
		}
		
		player.BroadcastMessage("ResetZoomPan");
		ResetViewAllCamera();
		// Every controller is disabled first, so only the chosen one ends up enabled.
		DisableAllCamera();
		cameraControllers[index].BroadcastMessage("EnableCamera");
	}
	
	public void DisableAllCamera() {
		
		foreach (CameraController cam in cameraControllers) {
			cam.BroadcastMessage("DisableCamera");
		}
	}
	
	public void MuteAllCamera (bool setting) {
		// AudioListener.pause is global, so this pauses all audio, not only these cameras.
		AudioListener.pause = setting;
	}
	
	public void ResetViewAllCamera() {

		foreach (CameraController cam in cameraControllers) {
			// DontRequireReceiver lets controllers with no ResetZoom handler ignore the call.
			cam.BroadcastMessage("ResetZoom", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ShakeCameraInOneSecond(float val) {
		foreach (CameraController cam in cameraControllers) {
			cam.BroadcastMessage("ShakeCameraInOneSecond", val);
		}
	}
}
