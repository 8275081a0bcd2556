using UnityEngine;

/// <summary>
/// Mission picker of the missions scene: next and prev step through the missions, a locked mission
/// cannot be picked, and picking stores its index and opens the aircraft select panel, which the
/// scene leaves inactive until then.
/// </summary>
public class MissionSelectManager : MonoBehaviour {
	public GameObject panel;
	public GameObject aircraftSelectPanel;
	public CameraMover camMover;
	public TouchReceiver btnPrev;
	public TouchReceiver btnNext;
	public GameObject btnSelect;
	public GameObject btnLocked;
	public TextMesh txtTitle;
	public string[] missionTitles;
	public int position = 0;

	void Start () {
		// Opens at the mission picked last time.
		if(PlayerPrefs.HasKey( Utils.keyPrevMissionSelectIndex )){
			position = Mathf.Clamp( PlayerPrefs.GetInt( Utils.keyPrevMissionSelectIndex ), 0, missionTitles.Length - 1 );
		}
		ShowMission();
	}

	/// <summary>
	/// Mission 1 is always open; any other only once its lock key holds 0, as MissionLoader.UnlockMission
	/// leaves it. A missing key counts as locked.
	/// </summary>
	bool IsUnlocked (int missionIndex) {
		string key = Utils.keyMissionLock + missionIndex;
		return missionIndex == 1 || (PlayerPrefs.HasKey( key ) && PlayerPrefs.GetInt( key ) == 0);
	}

	void ShowMission () {
		bool unlocked = IsUnlocked( position + 1 );
		txtTitle.text = missionTitles[position];
		btnSelect.SetActive( unlocked );
		btnLocked.SetActive( !unlocked );
		btnPrev.gameObject.SetActive( position > 0 );
		btnNext.gameObject.SetActive( position < missionTitles.Length - 1 );
	}

	void TouchTap (string source) {
		switch (source){
			case "btnNext":
				position = Mathf.Min( position + 1, missionTitles.Length - 1 );
				ShowMission();
			break;
			case "btnPrev":
				position = Mathf.Max( position - 1, 0 );
				ShowMission();
			break;
			case "btnSelect":
				if( !IsUnlocked( position + 1 ) ) break;
				PlayerPrefs.SetInt( Utils.keyMissionIndex, position + 1 );
				PlayerPrefs.SetInt( Utils.keyPrevMissionSelectIndex, position );
				// The aircraft select panel wakes now, so its AircraftFilter reads the stored index.
				panel.SetActive( false );
				aircraftSelectPanel.SetActive( true );
				camMover.SetCurrentPos( 1 );
			break;
			case "btnMainMenu":
				PlayerPrefs.SetInt( Utils.keySkipSplash, 1 );
				Application.LoadLevel( 0 );
			break;
		}
	}
}
