// Example host's building helpers (Unity's scene and prefab editing is not available here).
using UnityEngine;

public static class Kit
{
	// A child of parent (or a root): an asset (StandIn.MakePrefab) when the parent is one, else a scene object.
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		GameObject go = parent != null && StandIn.IsAsset(parent) ? StandIn.MakePrefab(name) : new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	// A prefab asset root registered under a Resources path (its name is the last path part).
	public static GameObject Prefab(string path)
	{
		int i = path.LastIndexOf('/');
		GameObject go = StandIn.MakePrefab(i < 0 ? path : path.Substring(i + 1));
		StandIn.RegisterResource(path, go);
		return go;
	}
}
