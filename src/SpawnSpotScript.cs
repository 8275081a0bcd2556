using UnityEngine;

/// <summary>
/// Marks the spot busy while an object on layer 13 is inside its trigger, and free again when one
/// leaves.
/// </summary>
public class SpawnSpotScript : MonoBehaviour {

	public bool isBusy;

	public SimWinchLaunch winchLauncher;

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.layer == 13) isBusy=true;// airavtor
	}

	void OnTriggerExit(Collider other) 
	{
		if(other.gameObject.layer == 13) isBusy=false;// airavtor
	}
}
