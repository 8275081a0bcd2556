/*
 * Moves this object under targetParent after the given delay from Start.
 */
using UnityEngine;

public class AutoChild : MonoBehaviour {
	
	public Transform targetParent;
	public float delay = 0;
	
	void Start () {
		InvokeRepeating("SlowStart", delay, 0f);
	}
	
	void SlowStart() {
		transform.parent = targetParent;
	}

}
