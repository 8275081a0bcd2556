/*
 * Starts the attached audio source on a TouchTap message unless it is already playing.
 */
using UnityEngine;

  public class PlayOnTap : MonoBehaviour {
  
  	void TouchTap(string source) {
  		if (audio != null && audio.isPlaying == false) {
  			audio.Play();
  		}
  	}
  }
