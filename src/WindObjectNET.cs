using UnityEngine;

/// <summary>
/// On network instantiation, a copy owned by another player parents itself to the WindManager,
/// reads the wind from the instantiation data and reports WindGenerated. Every copy gets its view
/// ID appended to its name.
/// </summary>
public class WindObjectNET : Photon.MonoBehaviour
{
	public SimWind simWind;

	public bool isRemote;

	void OnPhotonInstantiate (PhotonMessageInfo info)  
	{
		isRemote = !photonView.isMine;

		if (isRemote)  
		{
			GameObject windManager = GameObject.FindGameObjectWithTag("WindManager");
			gameObject.transform.parent = windManager.transform;

			object[] data = photonView.instantiationData;
			// Data order is direction as int, then max, then min speed.
			simWind.windDir = (SimWind.WindDirection)(int)data[0];
			simWind.vWindMax = (float)data[1];
			simWind.vWindMin = (float)data[2];

			SendMessageUpwards("WindGenerated", simWind.windDir);
		}

		// for team balancing purpose
		gameObject.name = gameObject.name + photonView.viewID.ID;
	}
}
