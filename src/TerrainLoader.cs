using UnityEngine;

/// <summary>
/// Makes sure the terrain for the saved location exists: a scene object with that name is reused,
/// otherwise it is loaded from Resources at terrainPath plus the name.
/// </summary>
public class TerrainLoader : MonoBehaviour {

	public GameManager gameManager;
	
	public string terrainPath;

	public GameObject terrain;

	// Use this for initialization
	void Start () 
	{
		// A terrain assigned beforehand skips loading.
		if(terrain) return;

		string location = PlayerPrefs.GetString(Utils.keyLocationName);

		terrain=GameObject.Find(location);

		if(terrain==null)
		{
			terrain=(GameObject)Instantiate((GameObject)Resources.Load(terrainPath+location));
			terrain.transform.parent = gameManager.transform;
		}

		Debug.Log("Terrain: " + location + " Loaded");
	}
}
