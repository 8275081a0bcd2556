/*
 * Places a dust particle emitter where a downward ray from the rotor meets the terrain, and scales
 * its emission by throttle and closeness to the ground. The component turns itself off at start
 * unless the dust preference is set to a nonzero value.
 */
using UnityEngine;

public class SimRotorDust : MonoBehaviour {

public SimAircraftControl control;
public LayerMask terrainMask;
public ParticleEmitter peDustParticle;

Transform t;
RaycastHit hit;
GameObject goDustParticle;
Transform tDustParticle;

public float maxDistance = 40f;
public float denseFactor = 1f;

void Start () {
	t = transform;
	
	tDustParticle = peDustParticle.transform;
	goDustParticle= tDustParticle.gameObject;
	
	goDustParticle.SetActive(false);
	
	// GetInt returns 0 for a missing key, so dust stays off until the preference has been stored
	// as nonzero.
	if (PlayerPrefs.GetInt(Utils.keyDrawDust) == 0 ) {
		this.enabled = false;
	} else {
		this.enabled = true;
	}
}
	
void Update () {
	
	if (Physics.Raycast(t.position,-t.up, out hit, maxDistance, terrainMask.value)) {
		
		// A hit on a collider whose material is named "Metal (Instance)" leaves the emitter's last
		// state unchanged.
		if (hit.collider.material.name != "Metal (Instance)") {
			
			// Emission grows as the ground gets closer. At half throttle and a distance of 10, the
			// value is 0.5 × 1 × (40 / 10) = 2.
			peDustParticle.maxEmission = control.inputThrottle * denseFactor * (maxDistance/hit.distance);
			tDustParticle.position = hit.point;
			goDustParticle.SetActive(true);
		}
	
	} else {
		
		goDustParticle.SetActive(false);
	}
	
}
}
