/*
 * After a one-second delay, gives every Targets renderer the material that matches the saved
 * texture level.
 */
using UnityEngine;

public class MultiMaterialManager : MonoBehaviour {
	
	public Material FullResMaterial;
	public Material HalfResMaterial;
	public Material QuaResMaterial;
	public GameObject[] Targets;
	void Start () {
		Invoke("Once",1);
	}
	
	private void Once(){
		int texResLevel = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		Material newMaterial = null;
		// Only levels 1, 2 and 3 map to a material; any other value, including 0 when the key is
		// unset, leaves the materials as they are.
		switch(texResLevel){
		case 1: newMaterial = FullResMaterial; break;
		case 2: newMaterial = HalfResMaterial; break;
		case 3: newMaterial = QuaResMaterial; break;
		}
		
		if(newMaterial){
			foreach(GameObject go in Targets){
				go.renderer.material = newMaterial;
			}
		}
	}
}
