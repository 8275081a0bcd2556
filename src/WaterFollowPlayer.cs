using UnityEngine;

/// <summary>
/// Keeps the water near the main camera, jumping to the camera's x and z at sea level plus
/// fixedAltitude.
/// </summary>
public class WaterFollowPlayer : MonoBehaviour {
	
	public GameObject player;

	public float fixedAltitude;

    private Transform t;

	public Transform seaLevel;

	public float distanceThreshold = 200;

	// Use this for initialization
	void Start () 
	{
		t=transform;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(seaLevel==null) seaLevel=GameObject.FindGameObjectWithTag("SeaLevel").transform;
		
		player = Camera.mainCamera.gameObject;

		// Distance is measured in 3D, so height counts too: with threshold 200, a camera 150 up
		// and 150 across, about 212 away, moves the water.
		if(player != null && Vector3.Distance(player.transform.position, transform.position)>distanceThreshold)
		{
            t.position= new Vector3(player.transform.position.x,seaLevel.position.y + fixedAltitude, player.transform.position.z);
		}
	}
}
