/*
 * Destroys objects entering its trigger once the collider is enabled after ten seconds.
 */
using UnityEngine;

public class CatcherCollider : MonoBehaviour
{
	void Start ()
	{
		InvokeRepeating("SlowStart", 10, 0f);
	}
	
	void SlowStart() {
		collider.enabled = true;
	}
	
	void OnTriggerEnter (Collider other) {
		Object.Destroy(other.gameObject);		
	}
}
