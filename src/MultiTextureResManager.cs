/*
 * Swaps a material's main texture for a higher-resolution version chosen by the saved texture
 * level. The texture assigned at Start is treated as the lowest resolution and is restored on
 * destroy.
 */
using UnityEngine;

public class MultiTextureResManager : MonoBehaviour {
	
	private Texture lowestResolutionTexture;
	
	public Material targetMaterial;
	public string TexturePath = "Models/Aircrafts/CH-34/textures/";

	void Start () {
		// The texture's name builds the new path; for a texture named "body" at level 2 the path
		// becomes TexturePath + "body_half".
		lowestResolutionTexture = targetMaterial.GetTexture("_MainTex");
		Invoke("Once",1);
	}
	
	private void Once(){
		int texResLevel = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		string newTexturePath = string.Empty;
		switch(texResLevel){
		case 1: 
			newTexturePath = TexturePath + lowestResolutionTexture.name + "_full";
			Debug.Log("Player load FULL RES texture: "+newTexturePath);
			break;
		case 2: 
			newTexturePath = TexturePath + lowestResolutionTexture.name + "_half";
			Debug.Log("Player load HALF RES texture: "+newTexturePath);
			break;
		}
		
		if(texResLevel != 3){
			Texture newTextureObj = (Texture)Resources.Load(newTexturePath);
			if(newTextureObj){
				targetMaterial.SetTexture("_MainTex",newTextureObj);
			}else{
				Debug.LogWarning("Could not load texture: "+newTexturePath);
			}
		}
	}
	
	/// <summary>
	/// Puts the original texture back so targetMaterial does not keep the swapped texture after
	/// this object is gone.
	/// </summary>
	private void OnDestroy () {
		targetMaterial.SetTexture("_MainTex",lowestResolutionTexture);
	}
}
