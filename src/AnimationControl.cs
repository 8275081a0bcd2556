/*
 * Sets one clip's playback speed on the given Animation at start.
 */
using UnityEngine;

public class AnimationControl : MonoBehaviour
{
	public Animation animation;
	public float speed;
	public AnimationClip clip;
	
	void Start ()
	{
		animation [clip.name].speed = speed;
	}
}
