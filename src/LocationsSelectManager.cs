/*
 * Steps through a list of locations with Back and Next buttons, moving the camera and refreshing
 * the online stats for the location shown. Fly stores the chosen location and loads the flight
 * scene after a three-second camera move. Main Menu returns to scene 0 with the splash skipped.
 */
using UnityEngine;
using System.Collections;

public class LocationsSelectManager : MonoBehaviour {
	public GameObject panel;
	public GameObject controls;
	public CameraMover camMover;
	public TouchReceiver btnBack;
	public TouchReceiver btnNext;
	public TouchReceiver btnSelect;
	/// <summary>
	/// With 2, position can only be 0 or 1, so locationNames needs at least that many entries.
	/// </summary>
	int maxPos = 2;
	public string[] locationNames;
	public NetworkStats netStats;
	public int position = 0;

	void Start () {
		btnNext.gameObject.SetActive( true );
		btnBack.gameObject.SetActive( false );
		UpdateNetworkStat();
	}


	/// <summary>
	/// The stats key is the version, an underscore and the location name, with "_race" added in
	/// competition mode. Offline play disables the stats display instead.
	/// </summary>
	void UpdateNetworkStat () {
		if(PlayerPrefs.HasKey( Utils.keyPlayOnline ) && PlayerPrefs.GetInt( Utils.keyPlayOnline ) == 1){
			if(PlayerPrefs.GetInt( Utils.keyCompetitionMode ) == 1){
				netStats.QueryStats(Utils.gameVersion+"_"+locationNames[position]+"_race");
			}else{
				netStats.QueryStats(Utils.gameVersion+"_"+locationNames[position]);
			}
		}else{
			netStats.disable();
		}
	}
	
	IEnumerator TouchTap(string source){
		audio.Play();
		switch (source){
			case "btnNext":
				position++;
				// From 0, Next gives 1, which reaches maxPos - 1, so the value is clamped and Next
				// is hidden.
				if( position >= maxPos - 1){ position = maxPos - 1; btnNext.gameObject.SetActive( false ); }
				UpdateNetworkStat();
				btnBack.gameObject.SetActive( true );
				camMover.SetCurrentPos( position );
			break;
			case "btnBack":
				position--;
				if( position <= 0){ position = 0; btnBack.gameObject.SetActive( false ); }
				UpdateNetworkStat();
				btnNext.gameObject.SetActive( true );
				camMover.SetCurrentPos( position );
			break;
			case "btnFly":
				// Stops a pending delayed connect and drops any existing Photon connection before
				// loading the flight scene.
				netStats.StopAllCoroutines();
				if(PhotonNetwork.connected)
				{
					PhotonNetwork.Disconnect();
				}
				controls.SetActive(false);
				camMover.SetCurrentPos( 3 );
				yield return new WaitForSeconds( 3.0f );
				PlayerPrefs.SetString( Utils.keyLocationName, locationNames[position] );
				Application.LoadLevel( 2 );
			break;
			case "btnMainMenu":
				Destroy( panel );
                PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
				Resources.UnloadUnusedAssets();
                Application.LoadLevel( 0 );
			break;
		}// switch
	}		
}
