/*
 * After a one-second delay, destroys one list of parts and activates another, based on the saved
 * texture resolution level. This lets each of the three levels have its own set of visible
 * objects.
 */
using UnityEngine;

public class PartRenderingManager : MonoBehaviour {

	public GameObject[] PartsToDisable_FullRes;
	public GameObject[] PartsToDisable_HalfRes;
	public GameObject[] PartsToDisable_QuatRes;
	public GameObject[] PartsToEnable_FullRes;
	public GameObject[] PartsToEnable_HalfRes;
	public GameObject[] PartsToEnable_QuatRes;
		
	void Start () {
		Invoke("Once",1);
	}
	
	private void Once(){
		int texResLevel = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		// Each level acts only on its own pair of arrays; any other value, such as 0 when the key
		// is unset, changes nothing. Disabled parts are destroyed, not hidden.
		switch(texResLevel){
		case 1:
			foreach(GameObject go in PartsToDisable_FullRes){
				Destroy(go);
			}
			foreach(GameObject go in PartsToEnable_FullRes){
				go.SetActive(true);
			}
			break;
		case 2:
			foreach(GameObject go in PartsToDisable_HalfRes){
				Destroy(go);
			}
			foreach(GameObject go in PartsToEnable_HalfRes){
				go.SetActive(true);
			}
			break;
		case 3:
			foreach(GameObject go in PartsToDisable_QuatRes){
				Destroy(go);
			}
			foreach(GameObject go in PartsToEnable_QuatRes){
				go.SetActive(true);
			}
			break;
		}
	}
}
