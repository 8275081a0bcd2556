using UnityEngine;

public class AudioWillPause : MonoBehaviour {
	
	
	
	public bool PauseStatus;
	
	/// <summary>
	/// Records the pause state and mutes this object's audio while paused.
	/// </summary>
	void Pause(bool status){
		PauseStatus = status;
		audio.mute = status;
	}

}
