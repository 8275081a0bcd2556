/*
 * Switches a terrain tile's level of detail by distance. Every half second it measures the
 * distance from the player to this tile. It then picks the LOD 0 to 3 mesh and texture, or hides
 * the renderer beyond the LOD 3 distance. After one second the default distances are replaced from
 * PlayerPrefs. Textures are loaded from Resources using the LOD path followed by the tile name.
 */
using UnityEngine;

public class LODTerrain : MonoBehaviour {
	
	private int LODLevel;
	
	public MeshFilter meshLOD_0;
	public MeshFilter meshLOD_1;
	public MeshFilter meshLOD_2;
	public MeshFilter meshLOD_3;
	
	public string LOD0_texture_path;
	public string LOD1_texture_path;
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	
	public float dist;
	public Texture mainTexture;
	
	private GameObject player;
	private Transform t;
	private Transform t_player;
	private MeshFilter myMesh;
	private Renderer myRenderer;
	
	/// <summary>
	/// Starting at -1 makes the first chosen level count as a change, so its texture loads.
	/// </summary>
	private int prevLODLevel = -1;
	
	private float Lod_0_MaxDistance = 5000;
	private float Lod_1_MaxDistance = 10000;
	private float Lod_2_MaxDistance = 20000;
	private float Lod_3_MaxDistance = 30000;
	
	private string prevTexturePath = "-1";
	private string currTexturePath = string.Empty;
	
	// Use this for initialization
	void Start () {
		t = transform;
		myMesh = gameObject.GetComponent<MeshFilter>();
		myRenderer = renderer;
		
		// SlowUpdate starts at once, but the first ticks only search for the player.
		InvokeRepeating("SlowUpdate", 0, 0.5f);
		Invoke("Once", 1);
	}
	
	
	void Once(){
		// GetFloat returns 0 for a missing key. If all four keys are unset, no branch below
		// matches a positive distance except the last one, so the tile is hidden.
		Lod_0_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD0MaxDistance);
		Lod_1_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD1MaxDistance);
		Lod_2_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD2MaxDistance);
		Lod_3_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD3MaxDistance);
	}

	void SlowUpdate()
	{
		//-----Find Player-----
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player");
			if(player){
				t_player = player.transform;
			}
			// Returning right after the lookup means distances are measured from the next tick on.
			return;
		}
		//---------------------
		
		dist = Vector3.Distance(t_player.position, t.position);
		
		// With the default distances, 7500 gives LOD 1 and 25000 gives LOD 3. A distance exactly
		// equal to Lod_1_MaxDistance matches no branch and leaves the tile as it was.
		if(dist < Lod_0_MaxDistance){
			
			LODLevel = 0;
					
			//LOAD MESH													
			if(myRenderer)
				myRenderer.enabled = true;
			
			if(meshLOD_0){
				myMesh.mesh = meshLOD_0.sharedMesh;
			}
		
			LoadTexture(LOD0_texture_path);
			
			// prevLODLevel is updated after LoadTexture, so LoadTexture still sees the level
			// change. On later ticks at the same level it sees no change and skips loading.
			prevLODLevel = LODLevel;
			
			
			
		}
		else if(dist >= Lod_0_MaxDistance && dist < Lod_1_MaxDistance){
			
			LODLevel = 1;
			
		
			//LOAD MESH													
			if(myRenderer)
				myRenderer.enabled = true;
			
			if(meshLOD_1){
				myMesh.mesh = meshLOD_1.sharedMesh;
			}
		
			LoadTexture(LOD1_texture_path);
			
			prevLODLevel = LODLevel;
			
		}
		else if(dist > Lod_1_MaxDistance && dist <= Lod_2_MaxDistance){
			
			LODLevel = 2;
			
			
			//LOAD MESH													
			if(myRenderer)
				myRenderer.enabled = true;
			
			if(meshLOD_2){
				myMesh.mesh = meshLOD_2.sharedMesh;
			}
		
			LoadTexture(LOD2_texture_path);
			
			prevLODLevel = LODLevel;
			
		}
		else if(dist > Lod_2_MaxDistance && dist <= Lod_3_MaxDistance){
			
			LODLevel = 3;
			
			
			//LOAD MESH													
			if(myRenderer)
				myRenderer.enabled = true;
			
			if(meshLOD_3){
				myMesh.mesh = meshLOD_3.sharedMesh;
			}
		
			LoadTexture(LOD3_texture_path);
			
			prevLODLevel = LODLevel;
			
		}
		else if(dist > Lod_3_MaxDistance){
			// Recording -1 means that coming back into range counts as a level change, which lets
			// the texture reload.
			LODLevel = -1;
			prevLODLevel = LODLevel;
				
			if(myRenderer)
				myRenderer.enabled = false;
		}
		
	}
	
	void LoadTexture(string path)
	{
		if(path == null || path == string.Empty){
			return;
		}
			
		// The tile name is appended to the path, so "Tex/LOD1/" on tile "T_05" loads
		// "Tex/LOD1/T_05".
		currTexturePath = path + t.name;
		
		// A load needs both a new level and a different resulting path.
		if(LODLevel != prevLODLevel && currTexturePath != prevTexturePath)
		{
			
			// The previous texture is unloaded first, so each tile holds one loaded LOD texture at
			// a time.
			Resources.UnloadAsset(mainTexture);
			
			mainTexture = (Texture)Resources.Load(currTexturePath);
			
			transform.renderer.material.SetTexture("_MainTex", mainTexture);
				
			prevTexturePath = currTexturePath;
		}
		
	}
	
}
