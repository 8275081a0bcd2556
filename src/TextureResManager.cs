using UnityEngine;

/// <summary>
/// One second after start, swaps each material's main texture for its full, half or quarter
/// resolution version, chosen by testMode or else by the saved setting. The path arrays are indexed
/// in step with materials. On destroy, every material is set back to its quarter-resolution
/// texture.
/// </summary>
public class TextureResManager : MonoBehaviour 
{
	public enum TestMode
	{
		None,FullRes,HalfRes,QuatRes
	}

	public TestMode testMode;

	public Material[] materials;

	public string[] FullRes_Textures_path;
	public string[] HalfRes_Textures_path;
	public string[] QuatRes_Textures_path;

	public bool ignoreQuarterRest=true;

	public string orgPath="Terrains/Zeltweg_Austria/Textures/";
	// Use this for initialization
	void Start () 
	{
		Invoke("Once",1);
		
	}

	void Once()
	{
		int resIndex;

		if(testMode==TestMode.QuatRes)
		{
			Debug.LogWarning("Testing Quarter Resolution");
			resIndex=3;
		}
		else if(testMode==TestMode.HalfRes)
		{
			Debug.LogWarning("Testing Half Resolution");
			resIndex=2;
		}
		else if(testMode==TestMode.FullRes)
		{
			Debug.LogWarning("Testing Full Resolution");
			resIndex=1;
		}
		else
		{
			// A saved value other than 1, 2 or 3 leaves the textures unchanged; 3 does the same
			// while ignoreQuarterRest is true.
			resIndex = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		}
		
		for(int i=0;i<materials.Length;i++)
		{
			if(resIndex==1) // Full Resolution
			{
				materials[i].mainTexture=(Texture)Resources.Load(orgPath+FullRes_Textures_path[i]);
			}
			else if(resIndex==2) // Half Resolution
			{
				materials[i].mainTexture=(Texture)Resources.Load(orgPath+HalfRes_Textures_path[i]);
			}
			else if(resIndex==3 && ignoreQuarterRest==false) // Quarter Resolution
			
			{
				materials[i].mainTexture=(Texture)Resources.Load(orgPath+QuatRes_Textures_path[i]);
			}

			// Runs after each material, so textures replaced so far can be released.
			Resources.UnloadUnusedAssets();
		}
	}

	void OnDestroy()
	{
		for(int i=0;i<materials.Length;i++)
		{
			materials[i].mainTexture=(Texture)Resources.Load(orgPath+QuatRes_Textures_path[i]);
		}
	}
}
