using UnityEngine;

public class WindManagerNET : MonoBehaviour 
{
	public GameObject windObjectPrefab;

	SimWind.WindDirection windDir;

	/// <summary>
	/// isOnline is ignored; wind is always calm.
	/// </summary>
	private void GenerateWinds(bool isOnline) 
	{
		// No wind for online game for fairness
		SendMessageUpwards("WindGenerated", SimWind.WindDirection.Calm);
	}
}
