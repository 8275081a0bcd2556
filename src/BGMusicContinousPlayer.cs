/*
 * Keeps background music continuous across scenes: the audio time is cached each frame, saved to
 * PlayerPrefs on destroy, and sought to at start unless startBG is set.
 */
using UnityEngine;

public class BGMusicContinousPlayer : MonoBehaviour
{
	public bool startBG;
	private float audioTime;
	
	void Start ()
	{
		if (startBG == false)
			if (PlayerPrefs.HasKey (Utils.BGMusicPosition)) {
				Debug.Log ("Seek music at:" + PlayerPrefs.GetFloat (Utils.BGMusicPosition));
				audio.time = PlayerPrefs.GetFloat (Utils.BGMusicPosition);
			}
	}
	
	void Update ()
	{
		audioTime = audio.time;
	}
	
	void OnDestroy ()
	{
		PlayerPrefs.SetFloat (Utils.BGMusicPosition, audioTime);
		Debug.Log ("Save music at:" + PlayerPrefs.GetFloat (Utils.BGMusicPosition));
	}
}//end class
