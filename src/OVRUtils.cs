/*
 * Static helpers that reset a game object's local transform or copy another transform onto it.
 */
using UnityEngine;

public class OVRUtils
{
	public static void SetLocalTransformIdentity( ref GameObject gameObject )
	{
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
	}

	public static void SetLocalTransform( ref GameObject gameObject, ref Transform xfrm )
	{
		// Position and rotation are read from xfrm in world space, while scale is read in local
		// space, and all three are written as local values.
		gameObject.transform.localPosition	= xfrm.position;
		gameObject.transform.localRotation	= xfrm.rotation;
		gameObject.transform.localScale		= xfrm.localScale;
	}	
}
