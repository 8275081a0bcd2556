// Stand-in for Unity's Standard Assets water (engine not available here): no drawing, each part keeps the tile and camera it was last told of.
using UnityEngine;

public abstract class WaterPart : MonoBehaviour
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

public class PlanarReflection : WaterPart
{
}

public class WaterBase : WaterPart
{
}
