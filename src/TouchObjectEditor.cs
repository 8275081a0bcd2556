using UnityEngine;

/// <summary>
/// On awake, places this object in a GUI camera's orthographic view, with position given in
/// fractions of the view's half size.
/// </summary>
public class TouchObjectEditor : MonoBehaviour 
{
	Camera guiCamera;
	public GameObject  guiCam;


	Transform t;
	public Vector2 position = Vector2.zero;

	// Use this for initialization
	void Awake ()
	{
		if(guiCam)
		{
			guiCamera = guiCam.camera;

			t = transform;
			t.localPosition = transformer(position.x,position.y,t.position.z);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public Vector3 transformer(float x,float y,float z)
	{
		// With orthographicSize 5 and aspect 1.5, position (1, -0.5) gives (7.5, -2.5).
		return new Vector3(x * guiCamera.aspect * guiCamera.orthographicSize,
		                   y * guiCamera.orthographicSize,
		                   z);
	}
}
