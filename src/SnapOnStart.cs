/*
 * At start, drops the object onto the first surface on snapOnLayer within maxDistance below it.
 */
using UnityEngine;

public class SnapOnStart : MonoBehaviour
{
	public LayerMask snapOnLayer;
	private RaycastHit hit;
	public float maxDistance = 500.0f;

	void Start ()
	{
		if (Physics.Raycast (transform.position, Vector3.down, out hit, maxDistance, snapOnLayer.value)) {
			transform.position = hit.point;
		}
	}
}
