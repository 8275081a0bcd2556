/*
 * Chooses which aircraft display names the selection screen offers, using the mission index saved
 * in PlayerPrefs. It runs in Awake so the list is swapped before AircraftSelectManager.Start loads
 * the first display and sets maxPos from display_prefab_names.
 */
using UnityEngine;

public class AircraftFilter : MonoBehaviour
{
	public AircraftSelectManager selectManager;
	public string[] mission1;
	public string[] mission2;
	public string[] mission3;
	public string[] mission4;
	public string[] mission5;
	public string[] mission6;
	public string[] mission7;
	public string[] mission8;
	public string[] mission9;
	public string[] mission10;

	void Awake ()
	{
		int index = 0;

		// load last mission index
		if (PlayerPrefs.HasKey (Utils.keyMissionIndex))
			index = PlayerPrefs.GetInt (Utils.keyMissionIndex);

		// Index 0, a missing key, or any value outside 1 to 10 matches no case, so the manager
		// keeps the list it was given in the inspector.
		switch (index) {
		case 1:
			selectManager.display_prefab_names = mission1;
			break;
		case 2:
			selectManager.display_prefab_names = mission2;
			break;
		case 3:
			selectManager.display_prefab_names = mission3;
			break;
		case 4:
			selectManager.display_prefab_names = mission4;
			break;
		case 5:
			selectManager.display_prefab_names = mission5;
			break;
		case 6:
			selectManager.display_prefab_names = mission6;
			break;
		case 7:
			selectManager.display_prefab_names = mission7;
			break;
		case 8:
			selectManager.display_prefab_names = mission8;
			break;
		case 9:
			selectManager.display_prefab_names = mission9;
			break;
		case 10:
			selectManager.display_prefab_names = mission10;
			break;
		}//switch
	}//awake
}//class
