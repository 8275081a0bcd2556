/*
 * Represents a thermal column that spawns one billboard cloud at its top in Start. It takes its
 * updraft speed through a SetUpDraftSpeed message, which also tints it by sign or removes it when
 * the speed is zero. SetVisual shows or hides its renderer.
 */
using UnityEngine;

public class SimThermal : MonoBehaviour {

public float upDraftSpeed;
public GameObject[] cloudPrefabs;
public Color coldAir = Color.blue;
public Color hotAir = Color.red;

private float cloudScale = 0.25f;
private int cloudRenderMax = 1;

void Start () {
	// The cloud sits half the object's y scale above its position, e.g. a scale of 400 at a height
	// of 100 puts it at 300.
	float CloudHeight = transform.localScale.y / 2 + transform.position.y;
	for (int i = 0; i < cloudRenderMax; i++) {
		float dx = 0;
		float dy = 0;
		// The int Range excludes its upper bound, so any prefab up to the last can be picked.
		int ci = UnityEngine.Random.Range(0, cloudPrefabs.Length);
		GameObject goCloud = (GameObject) Instantiate(cloudPrefabs[ci],new Vector3 (transform.position.x+dx, CloudHeight, transform.position.z+dy),Quaternion.identity);
		// The cloud is scaled uniformly from the thermal's x scale only, e.g. 200 × 0.25 = 50 on
		// each axis.
		goCloud.transform.localScale = new Vector3(cloudScale*transform.localScale.x,cloudScale*transform.localScale.x,cloudScale*transform.localScale.x);
		goCloud.AddComponent(typeof(CloudBillboard));
		// As a child of the thermal, the cloud is destroyed along with it.
		goCloud.transform.parent = gameObject.transform;
		
		goCloud.renderer.castShadows = false;
		goCloud.renderer.receiveShadows = false;
		
		goCloud.isStatic = true;		
	}
}

/// <summary>
/// A speed of zero removes the thermal together with its cloud. Otherwise, positive speeds tint it
/// with hotAir and negative speeds with coldAir.
/// </summary>
void SetUpDraftSpeed(float val) { 
	if (val == 0) {
		Destroy(gameObject);
		return;
	}
	upDraftSpeed = val;

	Color col;
	col = hotAir;
	
	if (upDraftSpeed < 0) {
		col = coldAir;
	}	
	
	col.a = 0.05f;
	// Accessing renderer.material gives this thermal its own material instance, so the tint does
	// not affect other thermals.
	renderer.material.SetColor("_TintColor", col);
			
}

void SetVisual(bool status) {
	if (status) {
		renderer.enabled = true;
	} else {
		renderer.enabled = false;
	}
}
}
