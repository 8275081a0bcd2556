/*
 * Only checks whether a trigger collider is on layer thermalLayerID (12 by default), and does
 * nothing further either way.
 */
using UnityEngine;

public class SimThermalLift : MonoBehaviour {

public SimAircraft aircraft;
public int thermalLayerID = 12;

void Start () {
}

void OnTriggerStay(Collider other) {
	if (other.gameObject.layer == thermalLayerID) {
	}

}

void OnTriggerExit(Collider other) {
	if (other.gameObject.layer == thermalLayerID) {
	}

}
void FixedUpdate () {
}
}
