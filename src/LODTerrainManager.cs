/*
 * Sets up level of detail for every terrain tile at start. Each direct child of terrainParentGO
 * gets a LODTerrain component, plus the four texture paths. It also gets the meshes from the child
 * of the same name in each of the four LOD source objects.
 */
using UnityEngine;

public class LODTerrainManager : MonoBehaviour {
	public GameObject LOD0_terrain;
	public GameObject LOD1_terrain;
	public GameObject LOD2_terrain;
	public GameObject LOD3_terrain;
	
	public string LOD0_texture_path;
	public string LOD1_texture_path;
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	
	public GameObject terrainParentGO;
	
	// Use this for initialization
	void Start () {
		
		for(int i=0; i<terrainParentGO.transform.childCount; i++){
			GameObject terrainGO = terrainParentGO.transform.GetChild(i).gameObject;
			
			// For example, a tile named "T_05" gets its LOD 2 mesh from the child named "T_05"
			// under LOD2_terrain.
			LODTerrain tile = terrainGO.AddComponent<LODTerrain>();
			tile.meshLOD_0 = getTerrainLOD(LOD0_terrain, terrainGO.name);
			tile.meshLOD_1 = getTerrainLOD(LOD1_terrain, terrainGO.name);
			tile.meshLOD_2 = getTerrainLOD(LOD2_terrain, terrainGO.name);
			tile.meshLOD_3 = getTerrainLOD(LOD3_terrain, terrainGO.name);
			
			tile.LOD0_texture_path = LOD0_texture_path;
			tile.LOD1_texture_path = LOD1_texture_path;
			tile.LOD2_texture_path = LOD2_texture_path;
			tile.LOD3_texture_path = LOD3_texture_path;
			
		}
		
		
	}
	
	/// <summary>
	/// Returns null when the source object or the same-named child is missing. LODTerrain skips a
	/// null mesh and keeps its current one.
	/// </summary>
	private MeshFilter getTerrainLOD(GameObject parentTerrain, string terrainName){
		if(parentTerrain == null){
			return null;
		}
		
		Transform t = parentTerrain.transform.FindChild(terrainName);
		
		if(t){
			return t.GetComponent<MeshFilter>();
		}else{
			return null;
		}
		
	}
	
}
