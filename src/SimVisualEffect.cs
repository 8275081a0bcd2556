/*
 * Looks up the object tagged CamManager at start; the per-frame update is empty.
 */
using UnityEngine;

public class SimVisualEffect : MonoBehaviour {
	
public GameObject cameraManager; 
public SimAircraft aircraft;
private float grndspeed;

void Start () {
	// This lookup overwrites any cameraManager set in the Inspector.
	cameraManager = GameObject.FindGameObjectWithTag("CamManager");	
}

void Update () {
}
}
