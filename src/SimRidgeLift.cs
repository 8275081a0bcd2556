/*
 * Casts a ray straight down whose reach grows with wind speed, and draws debug rays for the
 * terrain normal and the wind when the ray hits.
 */
using UnityEngine;

public class SimRidgeLift : MonoBehaviour {

public SimAircraft aircraft;
public LayerMask terrainLayer;
private Transform t;
private RaycastHit hit;
private Vector3 vWind;
private float maxAGLfactor = 30.0f;

void Start () {
	t = transform;
}

void FixedUpdate () {
	
	// The magnitude comes from the wind stored on the previous step, before vWind is refreshed
	// below. A wind of 2 gives a reach of 2 × 30 = 60.
	float windSpeed = vWind.magnitude;
	
	vWind = aircraft.vWind;
	
	if (windSpeed > 0 && Physics.Raycast(t.position, -Vector3.up, out hit, windSpeed * maxAGLfactor, terrainLayer.value)) {
		Debug.DrawRay(t.position, hit.normal, Color.red);
		Debug.DrawRay(t.position, vWind, Color.blue);
	} else {
		
		
	}
}
}
