// Stand-in for Unity's Standard Assets water (engine not available here): no drawing, each part keeps the tile and camera it was last told of.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	public Transform lastTile;
	public Camera lastCamera;
	public int tilesRendered;

	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
		lastTile = tr;
		lastCamera = currentCam;
		tilesRendered++;
	}
}

public class WaterBase : MonoBehaviour
{
	public Transform lastTile;
	public Camera lastCamera;
	public int tilesRendered;

	public void WaterTileBeingRendered(Transform tr, Camera currentCam)
	{
		lastTile = tr;
		lastCamera = currentCam;
		tilesRendered++;
	}
}
