/*
 * Spins the object about the world up axis each physics step.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public float rotateSpeed = 0.01f;
	
	void FixedUpdate ()
	{
		transform.RotateAround (Vector3.up, rotateSpeed);
	}
}
