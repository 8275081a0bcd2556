/*
 * Keeps the camera behind and above the first object tagged targetTag, easing its heading and
 * height toward the target's each physics step. SetFollowHeight and SetFollowDistance change the
 * offsets.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour
{
	public Transform target;
	public string targetTag = "PlayerAircraft";
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool enableLookAtTarget = true;

	void FixedUpdate ()
	{
		followTarget ();
	}

	void followTarget ()
	{

		// Nothing moves while no object has the tag; once cached, the target is kept even if
		// another object takes the tag.
		if (GameObject.FindWithTag (targetTag)) {
			if (!target) {
				target = GameObject.FindWithTag (targetTag).transform;
			}
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			float smooth = Time.deltaTime;

			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * smooth);

			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * smooth);

			Quaternion currentRotation = Quaternion.Euler (0.0f, currentRotationAngle, 0.0f);

			// The target's pitch and roll are ignored; only its eased heading sets where behind it
			// the camera sits.
			Vector3 newPos = target.position - currentRotation * Vector3.forward * distance;

			newPos.y = currentHeight;
			transform.position = newPos;

			if (enableLookAtTarget) {
				transform.LookAt (target);
			}

		}// end if targetTag

	}//end followTarget

	void SetFollowHeight (float h)
	{
		height = h;
	}

	void SetFollowDistance (float d)
	{
		distance = d;
	}

}
