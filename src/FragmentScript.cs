/*
 * Spawns a copy of each listed prefab at this object's position and rotation, just after Start.
 */
using UnityEngine;

public class FragmentScript : MonoBehaviour
{	
	public GameObject[] CameraPivot_prefabs;
	
	void Start ()
	{
		Invoke("SlowStart", 0f);
	}
	
	void SlowStart ()
	{
		foreach (GameObject prefabInScene in CameraPivot_prefabs) {
			Instantiate(prefabInScene, transform.position, transform.rotation);
		}
	}
}
