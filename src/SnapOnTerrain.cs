using UnityEngine;

/// <summary>
/// Places the object at the layer-8 surface straight below it, less offset, at start and on
/// GameRestart.
/// </summary>
public class SnapOnTerrain : MonoBehaviour 
{
	public Vector3 offset;
	// Use this for initialization
	void Start () 
	{
		SnapOn();
	}

	void GameRestart()
	{
		SnapOn();
	}

	void SnapOn()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit,50000,1<<8)) 
		{
			transform.position = hit.point - offset;
		}
	}
}
