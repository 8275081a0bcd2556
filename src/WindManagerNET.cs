using UnityEngine;

public class WindManagerNET : MonoBehaviour 
{
	public GameObject windObjectPrefab;

	SimWind.WindDirection windDir;

	/// <summary>
	/// Wind is always calm. Online, the wind object carries it to the room's other players, whose
	/// copies report it there.
	/// </summary>
	private void GenerateWinds(bool isOnline) 
	{
		// No wind for online game for fairness
		if (isOnline) {
			PhotonNetwork.Instantiate(windObjectPrefab.name, transform.position, Quaternion.identity, 0, new object[] {(int)SimWind.WindDirection.Calm, 0f, 0f});
		}
		SendMessageUpwards("WindGenerated", SimWind.WindDirection.Calm);
	}
}
