using UnityEngine;

public class FragmentScript : MonoBehaviour
{	
	public GameObject[] CameraPivot_prefabs;
	
	void Start ()
	{
		InvokeRepeating("SlowStart", 0f, 0f);
	}
	
	/// <summary>
	/// Spawns each prefab at this object's position and rotation.
	/// </summary>
	void SlowStart ()
	{
		foreach (GameObject prefabInScene in CameraPivot_prefabs) {
			Instantiate(prefabInScene, transform.position, transform.rotation);
		}
	}
}
