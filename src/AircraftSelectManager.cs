/*
 * Drives the aircraft selection screen: it instantiates one display prefab at a time from
 * Resources, fills the text meshes from its AircraftProfile, and shows the take-off, free-unlock,
 * locked or download button that fits the saved lock state and demo mode. TouchTap handles button
 * taps by stepping position through display_prefab_names, moving the camera, or storing the chosen
 * prefab paths and loading the main scene. Update keeps the next and previous arrows in step with
 * position and maxPos.
 */
using UnityEngine;
using System.Collections;

public class AircraftSelectManager : MonoBehaviour
{
	public CameraMover camMover;
	// display
	public string display_prefab_path;
	public string[] display_prefab_names;
	public Transform displayPosition;
	private GameObject currentDisplay;
	public TextMesh txtTitle;
	public TextMesh txtHistory;
	public TextMesh txtArmament;
	public TextMesh txtPerformance;
	public GameObject btnFreeUnlock;
	public GameObject btnLocked;
	public GameObject btnTakeOff;
	public GameObject btnDownloadFullVersion;
	public GameObject btnNext;
	public GameObject btnPrev;
	public int position = 0;
	public int maxPos;
	private AircraftProfile currentProfile;
	
	public string aircraftPrefabPath_Offline_prefix = "MainPrefabs/Aircrafts/";
	
	void Start ()
	{
		LoadDisplay (position);
		// maxPos is taken after the first LoadDisplay, so it counts the list AircraftFilter may
		// have swapped in during Awake.
		maxPos = display_prefab_names.Length;
		
		//clean photon room container connection
		if (PhotonNetwork.connected)
			PhotonNetwork.Disconnect ();
	}
		
	/// <summary>
	/// Pausing reloads the current display, which rebuilds it and reapplies the saved lock state.
	/// </summary>
	void OnApplicationPause (bool pause)
	{//if user tap home button
		Debug.Log ("Application Pause: " + pause);
		if (pause) {
			LoadDisplay (position);
		}
	}
	
	/// <summary>
	/// The old display is destroyed before unused assets are unloaded so its resources can be
	/// released; the new prefab must carry an AircraftProfile.
	/// </summary>
	void LoadDisplay (int index)
	{
		if (currentDisplay != null) {
			Destroy (currentDisplay);
			Resources.UnloadUnusedAssets ();
		}
		
		currentDisplay = (GameObject)Instantiate (Resources.Load (display_prefab_path + display_prefab_names [index]));
		currentDisplay.transform.parent = displayPosition;
		currentDisplay.transform.localPosition = Vector3.zero;
		currentDisplay.transform.rotation = Quaternion.identity;
		currentProfile = currentDisplay.GetComponent<AircraftProfile> ();
		txtTitle.text = currentProfile.title;
		txtHistory.text = currentProfile.history;
		txtArmament.text = currentProfile.armament;
		txtPerformance.text = currentProfile.performance;
		
		//hide all button first
		btnDownloadFullVersion.SetActive (false);
		btnFreeUnlock.SetActive (false);
		btnTakeOff.SetActive (false);
		btnLocked.SetActive (false);
		
		//load saved state
		string key = Utils.keyAircraftLock + display_prefab_names [index];
		// A saved 1 means locked and any other value unlocked; the saved value overrides the
		// prefab's flag, which is written to PlayerPrefs only the first time that aircraft is
		// shown.
		if (PlayerPrefs.HasKey (key)) {
			Debug.Log ("[" + display_prefab_names [index] + "] has key, value:" + PlayerPrefs.GetInt (key));
			if (PlayerPrefs.GetInt (key) == 1)
				currentProfile.locked = true;
			else
				currentProfile.locked = false;
		} else {
			if (currentProfile.locked == true)
				PlayerPrefs.SetInt (key, 1);
			else
				PlayerPrefs.SetInt (key, 0);
		}
				
		if (currentProfile.locked) {//if locked, check unlock procedure
			switch (currentProfile.availability) {
			case AircraftProfile.Availability.FullVersionOnly:
				if (PlayerPrefs.GetInt(Utils.keyDemoMode) == 1)
					btnDownloadFullVersion.SetActive (true);
				else
					btnLocked.SetActive (true);
				break;
			case AircraftProfile.Availability.PutRating:
				btnFreeUnlock.SetActive (true);	
				break;
			case AircraftProfile.Availability.FaceBookLike:
				btnFreeUnlock.SetActive (true);
				break;
			case AircraftProfile.Availability.Free:
				btnTakeOff.SetActive (true);
				break;
			}	
		} else {//if unlocked, check whether it's full version or demo version
			// An unlocked FullVersionOnly aircraft still shows the download button instead of
			// take-off in demo mode.
			switch (currentProfile.availability) {
			case AircraftProfile.Availability.FullVersionOnly:
				if (PlayerPrefs.GetInt(Utils.keyDemoMode) == 1)
					btnDownloadFullVersion.SetActive (true);
				else
					btnTakeOff.SetActive (true);
				break;
			default:
				btnTakeOff.SetActive (true);
				break;
			}	
		}
	}
	
	/// <summary>
	/// Is a coroutine so take-off can wait one second while the camera moves before the scene
	/// changes.
	/// </summary>
	IEnumerator TouchTap (string source)
	{
		audio.Play ();
		switch (source) {
		case "btnNext":
			// Stepping past either end clamps position back without reloading: with 3 names and
			// position 2, next makes it 3, then resets it to 2, keeping the same display.
			position++;
			if (position >= maxPos)
				position = maxPos - 1;
			else
				LoadDisplay (position);

			break;
		case "btnPrev":
			position--;
			if (position < 0)
				position = 0;
			else
				LoadDisplay (position);

			break;
		case "btnTakeOff":
			camMover.SetCurrentPos (2);

			//clean photon room container connection
			if (PhotonNetwork.connected) {
				PhotonNetwork.Disconnect ();
			}

			yield return new WaitForSeconds (1.0f);

			// Both the offline resource path and the network prefab name are stored before the
			// "main" scene loads.
			PlayerPrefs.SetString (Utils.keyPlayerPrefabPathOffline, aircraftPrefabPath_Offline_prefix + currentProfile.prefab_Name);
			PlayerPrefs.SetString (Utils.keyPlayerPrefabPathNetwork, currentProfile.prefab_Name + "_network");
			Application.LoadLevel ("main");
			break;
		case "btnAbortBonus":
			camMover.SetCurrentPos (1);
			break;
		case "btnAbort":
			PlayerPrefs.SetInt (Utils.keySkipSplash, 1);
			Resources.UnloadUnusedAssets ();
			Application.LoadLevel ("missions");
			break;
		case "btnFreeUnlock":
			camMover.SetCurrentPos (0);
			break;
		case "btnLike":
			// Writing 0 under that fixed name's lock key unlocks it; LoadDisplay applies this the
			// next time that aircraft is shown.
			PlayerPrefs.SetInt (Utils.keyAircraftLock + "2.display_h-34_prefab", 0);
			Utils.OpenFacebookPage ();
			break;
		case "btnRateMe":
			PlayerPrefs.SetInt (Utils.keyAircraftLock + "4.display_uh-1d_prefab", 0);
			Utils.OpenAppStoreURL ();
			break;
		case "btnDownloadFullVersion":
			Utils.OpenAppStoreURL_FULL ();
				
			break;
		}//switch
	}//TouchTap
	
	void Update ()
	{
		// Runs every frame, so the arrows follow position changes from TouchTap without extra
		// calls.
		if (maxPos == 1) {//if only one display
			btnPrev.SetActive (false);
			btnNext.SetActive (false);
		} else if (position == 0) {//if is first display, there is no prev
			btnPrev.SetActive (false);
			btnNext.SetActive (true);
		} else if (position == maxPos - 1) {//if is last display, there is no next
			btnPrev.SetActive (true);
			btnNext.SetActive (false);
		} else {
			btnPrev.SetActive (true);
			btnNext.SetActive (true);
		} 
	}//update
}//class
