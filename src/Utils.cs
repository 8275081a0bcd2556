/*
 * Holds shared string constants for player preference keys, tags, messages and store links, plus
 * static helpers that open those links, draw outlined GUI text and measure a signed angle. The
 * preference keys are how scenes pass choices to each other: one scene writes a key and a later
 * one reads it, sometimes deleting it once used.
 */
using UnityEngine;

public class Utils 
{
	public static string companyName = "Valnelin";
	public static string gameName = "Gunship III";
	public static string gameNameFree = "Gunship III FREE";
	/// <summary>
	/// Joined with a location name to form the online stats key in LocationsSelectManager.
	/// </summary>
	public static string gameVersion = "3.0.3";

	// bundle version code, inreasing with each new version (ie. new uploads to app store)
	public static int gameBundleVersionCode = 14; // android only
    
    // category
	public static string keyAppStoreURL_Full 		= "keyFullVersionAppStoreURL";
	/// <summary>
	/// Read back by OpenAppStoreURL; nothing in Utils writes a value under it.
	/// </summary>
	public static string keyAppStoreURL 			= "keyAppStoreURL";
	public static string keyDevelopmentMode			= "keyDevelopmentMode";
	/// <summary>
	/// menuManager treats a stored 1 as demo mode.
	/// </summary>
	public static string keyDemoMode				= "keyDemoMode";

	public static string keyMissionLock				= "keyMissionLock_";
	public static string keyAircraftLock			= "keyAircraftLock_";
	public static string keyPrevMissionSelectIndex	= "keyPrevMissionSelectIndex";
	
    /// <summary>
    /// Deleted by menuManager on start, so no mission index survives a return to the main menu.
    /// </summary>
    public static string keyMissionIndex			= "keyMissionIndex";
    public static string keyLocationName        	= "keyLocationName";
	/// <summary>
	/// When it is 1, LocationsSelectManager queries stats under a key ending in "_race";
	/// menuManager sets it to 0 when going online.
	/// </summary>
	public static string keyCompetitionMode			= "keyCompetitionMode";
	public static string keyEnableRobotMode			= "keyEnableRobotMode";
	public static string keyRequestInstructor		= "keyRequestInstructor";
	/// <summary>
	/// splashManager shows this message once and then deletes the key.
	/// </summary>
	public static string keyReturnMessage			= "keyReturnMessage";
    /// <summary>
    /// 1 means online play and 0 offline; menuManager writes it and LocationsSelectManager reads
    /// it.
    /// </summary>
    public static string keyPlayOnline          	= "keyPlayOnline";
	/// <summary>
	/// Set by LocationsSelectManager before loading scene 0; splashManager deletes it and jumps
	/// straight to camera position 1.
	/// </summary>
	public static string keySkipSplash				= "keySkipSplash";
	public static string keyPlayerName				= "keyPlayerName";
	public static string keyLastJoinedPlayer		= "keyLastJoinedPlayer";

	// tags and events
	public static string tagPlayer					= "Player";
	public static string tagAimSpotUSA				= "aimSpotUSA";
	public static string tagAimSpotNVA				= "aimSpotNVA";
	public static string tagMyAircraftBody			= "MyAircraftBody";
	public static string eventShakeCamera			= "ShakeCamera";
    public static string keyPlayerPrefabPathOffline	= "keyPlayerPrefabPathOffline";
	public static string keyPlayerPrefabPathNetwork = "keyPlayerPrefabPathNetwork";
	
	public static string BGMusicPosition			= "BGMusicPosition";


	// graphics quality
	public static string keyTextureResolution		= "keyTextureResolution";	
	public static string keyCameraShakingEffect		= "keyCameraShakingEffect";

	public static string keyVeryCloseMaxDistance	= "keyVeryCloseMaxDistance";
	public static string keyCloseMaxDistance		= "keyCloseMaxDistance";
	public static string keyMiddleMaxDistance		= "keyMiddleMaxDistance";
	public static string keyFarMaxDistance			= "keyFarMaxDistance";
	public static string keyBackgroundMaxDistance	= "keyBackgroundMaxDistance";
	public static string keyThermalVisualDistance	= "keyThermalVisualDistance";

	public static string keyDrawCloud				= "keyDrawCloud";
	public static string keyDrawBlobShadow			= "keyDrawBlobShadow";
	public static string keyDrawDust				= "keyDrawDust";

	public static string keyEnableHeadNod			= "keyEnableHeadNod";
	public static string keyFireRateSlowFactor		= "keyFireRateSlowFactor";
	public static string keyViewPanXSense			= "keyViewPanXSense";
	public static string keyViewPanYSense			= "keyViewPanYSense";
	public static string keyViewPanZoomSense		= "keyViewPanZoomSense";
	public static string keyViewDefaultFOV			= "keyViewDefaultFOV";

    public static string keyTerrainLOD0MaxDistance  = "keyTerrainLOD0MaxDistance";
    public static string keyTerrainLOD1MaxDistance  = "keyTerrainLOD1MaxDistance";
    public static string keyTerrainLOD2MaxDistance  = "keyTerrainLOD2MaxDistance";
    public static string keyTerrainLOD3MaxDistance  = "keyTerrainLOD3MaxDistance";
    public static string keyCloudMaxDistance        = "keyCloudMaxDistance";
	
	// messages key
	public static string msgFailedToConnect			= "Failed to connect.\nCheck your internet connection!";
	public static string msgFailedToJoinGame		= "Failed to join game.\nCheck your internet connection!";
	public static string msgFailedToCreateGame		= "Failed to create game.\nCheck your internet connection!";
	public static string msgConnectionFailed		= "Internet connection failed.\nGame disconnected!";
	public static string msgFailedToObtainClearance	= "Unable to obtain clearance.\nPlease retry.";
	#region IOS PATHS
	public static string FaceBookPageURL			= "https://www.facebook.com/example.flightgame.page";
	public static string FaceBookAppURL				= "fb://profile/FACEBOOK_PAGE_ID";
	public static string WebsiteURL					= "http://www.flightgame-site.example";
	public static string CustomerSupportURL			= "http://flightgame-site.example/customer-support/";

	// IOS
	public static string IOS_FULL_AppStoreURL		= "https://itunes.apple.com/us/app/gunship-iii/id654380005?ls=1&mt=8";
	public static string IOS_FREE_AppStoreURL		= "https://itunes.apple.com/us/app/gunship-ii-free/id464214601?mt=8";
	public static string IOS_FULL_BUNDLE_ID			= "com.valnelin.gunshipIII";
	public static string IOS_FREE_BUNDLE_ID			= "com.valnelin.gunship3ddemo";

	// android
	public static string AND_FULL_AppStoreURL		= "https://play.google.com/store/apps/details?id=com.valnelin.gunshipIII";
	public static string AND_FREE_AppStoreURL		= "https://play.google.com/store/apps/details?id=com.valnelin.gunship3d_android_demo";
	public static string AND_FULL_BUNDLE_ID			= "com.valnelin.gunshipIII";
	public static string AND_FREE_BUNDLE_ID			= "com.valnelin.gunship3d_android_demo";

	// amazon market
	public static string AMA_FULL_AppStoreURL		= "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunshipIII";
	public static string AMA_FREE_AppStoreURL		= "http://www.amazon.com/gp/mas/dl/android?p=com.valnelin.gunshipIIdemo";
	public static string AMA_FULL_BUNDLE_ID			= "com.valnelin.gunshipIII";
	public static string AMA_FREE_BUNDLE_ID			= "com.valnelin.gunshipIIdemo";
	#endregion

	/// <summary>
	/// These three open the fixed links from the fields above.
	/// </summary>
	public static void OpenCustomerSupport(){
		Application.OpenURL(CustomerSupportURL);
	}
	public static void OpenWebSite(){
		Application.OpenURL(WebsiteURL);
	}

	public static void OpenFacebookPage(){
        Application.OpenURL( FaceBookPageURL );
	}

	/// <summary>
	/// Both store openers use the link last saved under their key, not the constant link fields
	/// above.
	/// </summary>
	public static void OpenAppStoreURL_FULL(){
		Application.OpenURL(PlayerPrefs.GetString(keyAppStoreURL_Full));
	}
	public static void OpenAppStoreURL(){
		Application.OpenURL(PlayerPrefs.GetString(keyAppStoreURL));
	}

	/// <summary>
	/// Offset of each outline copy; at 1, each copy sits one unit from the centre.
	/// </summary>
	static float outLineFactor = 1.0F;
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		// GUIStyle is a class, so the caller's text colour is kept aside and put back at the end.
		Color backupColor = style.normal.textColor;

		style.normal.textColor = outColor;
		// The rectangle steps left, right, back, then up, down and back. With x=10, the copies
		// land at x=9 and x=11, then at y-1 and y+1, and position ends where it began for the
		// centred label. Rect is a struct, so the caller's value is untouched.
		position.x -= 1*outLineFactor;
		GUI.Label(position, text, style);
		position.x += 2*outLineFactor;
		GUI.Label(position, text, style);
		position.x -= 1*outLineFactor;
		position.y -= 1*outLineFactor;
		GUI.Label(position, text, style);
		position.y += 2*outLineFactor;
		GUI.Label(position, text, style);
		position.y -= 1*outLineFactor;
		
		// Drawn last so the inner colour sits on top of the four outline copies.
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style.normal.textColor = backupColor;
	}


	// static math
    public static float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
    {
        // Vector3.Angle is unsigned, from 0 to 180, and AngleDir supplies the side. With fwd
        // (0,0,1), targetDir (1,0,0) and up (0,1,0), the result is +90; targetDir (-1,0,0) gives
        // -90.
        float angle = Vector3.Angle(fwd, targetDir);
        if (AngleDir(fwd, targetDir, upDir) == -1)
        {
            return -angle;
        }
        else
        {
            return angle;
        }
    }

    /// <summary>
    /// Returns 1 or -1 by which side of fwd targetDir lies, measured about up. It returns 0 when
    /// the cross product is perpendicular to up or the vectors are parallel, and ContAngle then
    /// keeps the angle positive, so a target straight behind gives 180.
    /// </summary>
    private static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0)
        {
            return 1;
        }
        else if (dir < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

	
}// Utils
