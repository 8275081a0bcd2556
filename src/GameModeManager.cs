/*
 * Writes build settings into PlayerPrefs at start: the demo and development flags for the chosen
 * game mode, and the store links for the chosen platform. Other scripts read these keys, such as
 * the demo flag the selection screen checks before offering take-off.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
	public GameMode gameMode = GameMode.Full;
	public enum GameMode
	{
		Free,
		Full,
		Development
	}
	public Texture2D[] iconsFREE;
	public Texture2D[] iconsFULL;
	public DevicePlatform devPlatform = DevicePlatform.IOS;
	public enum DevicePlatform
	{
		Android,
		Amazon,
		IOS,
		MAC,
		WIN
	}

	void Start ()
	{
		switch (gameMode) {
		case GameMode.Development:	
			Debug.LogWarning ("RUNING DEVELOPMENT VERSION");
			PlayerPrefs.SetInt (Utils.keyDemoMode, 0);
			PlayerPrefs.SetInt (Utils.keyDevelopmentMode, 1);
			break;
		case GameMode.Full:
			Debug.LogWarning ("RUNING FULL VERSION");
			PlayerPrefs.SetInt (Utils.keyDemoMode, 0);
			PlayerPrefs.SetInt (Utils.keyDevelopmentMode, 0);
			break;
		case GameMode.Free:
			Debug.LogWarning ("RUNING FREE VERSION");
			PlayerPrefs.SetInt (Utils.keyDemoMode, 1);
			PlayerPrefs.SetInt (Utils.keyDevelopmentMode, 0);
			break;
		}
		
		//check device URL version
		switch (devPlatform) {
		case DevicePlatform.Android:
			
			PlayerPrefs.SetString (Utils.keyAppStoreURL_Full, Utils.AND_FULL_AppStoreURL);
			
			// In Development mode no general store link is written, so keyAppStoreURL keeps any
			// earlier value; the full-version link is written on every handled platform.
			if (gameMode == GameMode.Free) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.AND_FREE_AppStoreURL);
			} else if (gameMode == GameMode.Full) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.AND_FULL_AppStoreURL);
			}
			
			break;
		case DevicePlatform.Amazon:
			
			PlayerPrefs.SetString (Utils.keyAppStoreURL_Full, Utils.AMA_FULL_AppStoreURL);
			
			if (gameMode == GameMode.Free) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.AMA_FREE_AppStoreURL);
			} else if (gameMode == GameMode.Full) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.AMA_FULL_AppStoreURL);
			}
			
			break;
		case DevicePlatform.IOS:
			
			PlayerPrefs.SetString (Utils.keyAppStoreURL_Full, Utils.IOS_FULL_AppStoreURL);
			
			if (gameMode == GameMode.Free) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.IOS_FREE_AppStoreURL);
			} else if (gameMode == GameMode.Full) {
				PlayerPrefs.SetString (Utils.keyAppStoreURL, Utils.IOS_FULL_AppStoreURL);
			}
			
			break;
		}
	}

}//end class
