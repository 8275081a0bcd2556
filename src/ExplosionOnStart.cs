/*
 * Throws the rigidbody out with an explosion force and random spin at start.
 */
using UnityEngine;

public class ExplosionOnStart : MonoBehaviour
{
	void Start ()
	{
	
		rigidbody.AddExplosionForce (10000.0f, transform.position, 5.0f);

		rigidbody.AddRelativeTorque (Random.Range (0.0f, 2000.0f), Random.Range (0.0f, 2000.0f), Random.Range (0.0f, 2000.0f));
	}
}
