/*
 * Holds an ApplyUV flag and a texture folder path; runs in edit mode too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class AutoUV : MonoBehaviour {
	
	public bool ApplyUV;
	public string texturePath = "Models/Terrains/Santiago/Textures/256/";
}
