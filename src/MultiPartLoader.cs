/*
 * After a one-second delay, loads a prefab from Resources and places it under this object with the
 * default transform values, but only at sufficiently detailed texture levels.
 */
using UnityEngine;

public class MultiPartLoader : MonoBehaviour {

	public Vector3 defLocalPosition;
	public Vector3 defLocalAngles;
	public Vector3 defLocalScale = new Vector3(1f,1f,1f);
	public string prefabPathAndName = "MainPrefabs/Airbase_prefabs/";
	
	public int minTextureResLevel = 2;
	
	void Start () {
		Invoke("Once",1);
	}
	
	private void Once(){
		// Lower levels mean higher resolution. With the default of 2, the prefab loads at levels 1
		// and 2, and also at 0 when unset, but not at 3.
		if(PlayerPrefs.GetInt(Utils.keyTextureResolution) <= minTextureResLevel){
			Debug.Log("Loading: " + prefabPathAndName);

			GameObject go = (GameObject)Resources.Load(prefabPathAndName);
			if(go){
				GameObject obj = (GameObject)GameObject.Instantiate(go);
				obj.transform.parent = transform;
				obj.transform.localPosition = defLocalPosition;
				obj.transform.localScale = defLocalScale;
				obj.transform.localEulerAngles = defLocalAngles;
			}else{
				Debug.LogError("Could Not Load: " + prefabPathAndName);
			}
		}
	}
}
