/*
 * Glides the camera toward one of the positions transforms, keeping its own z. SetLastPos jumps to
 * the last position and remembers the previous index so the next PrevPosition returns there.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
	public Transform[] positions;
	private Vector3 currentPos;
	public int currentIndex = 0;
	public float smooth = 50.0f;
	private int prevIndex = -1;

	void Start ()
	{
		SetCurrentPos (currentIndex);
	}

	void FixedUpdate ()
	{	
		// Lerp clamps its factor to 1, so with fixedDeltaTime 0.02 and smooth 50 the camera
		// arrives in one step.
		transform.position = Vector3.Lerp (transform.position, currentPos, Time.fixedDeltaTime * smooth);
	}

	public void SetCurrentPos (int index)
	{
		currentIndex = index;
		currentPos = new Vector3 (positions [currentIndex].position.x, positions [currentIndex].position.y, transform.position.z);
	}

	public int GetCurrentPos ()
	{
		return currentIndex;
	}

	public void NextPosition ()
	{
		currentIndex++;
		if (currentIndex >= positions.Length) {
			currentIndex = positions.Length - 1;
		}
		SetCurrentPos (currentIndex);
	}

	public void PrevPosition ()
	{
		if (prevIndex != -1) {
			SetCurrentPos (prevIndex);
			prevIndex = -1;
		} else {
			currentIndex--;
			if (currentIndex < 0) {
				currentIndex = 0;
			}
			SetCurrentPos (currentIndex);
		}
	}

	public void SetLastPos ()
	{
		prevIndex = currentIndex;
		SetCurrentPos (positions.Length - 1);
	}
}//end class
