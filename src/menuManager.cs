/*
 * Drives the main menu: tapped button names pick an action, from opening links to moving the menu
 * camera. The two play paths write preference keys before loading the next scene after a
 * one-second wait. Flying online first shows a name window drawn in OnGUI at a low or high
 * resolution size, and its Connect button saves the name and loads the location select scene.
 */
using UnityEngine;
using System.Collections;

public class menuManager : MonoBehaviour
{
	public Font lowResFont;
	public Font hiResFont;
	public CameraMover camMover;
    
	bool showWindowPlayerName = false;
	
	public string m_player_name	= "Guest";

	void Start(){
		if (PlayerPrefs.HasKey(Utils.keyMissionIndex) == true)
        {
            PlayerPrefs.DeleteKey(Utils.keyMissionIndex);
        }
		if (PlayerPrefs.HasKey(Utils.keyPlayerName))
		{
			// previous player name found
			m_player_name = PlayerPrefs.GetString(Utils.keyPlayerName);
		}
	}


	void TouchTap(string source){
        switch (source)
		{
			case "tapQuitGame":
				Application.Quit();
			break;
			case "tapWebsite":
				Utils.OpenWebSite();
			break;
			case "tapHelp":
				Utils.OpenCustomerSupport();
			break;
			case "tapFacebook":
				Utils.OpenFacebookPage();
			break;
			case "tapRateMe":
				Utils.OpenAppStoreURL();
			break;
            case "tapReadme":
				camMover.SetCurrentPos( 2 );
            break;
			case "tapMissions":
				// In demo mode the location and the offline player prefab are forced, whatever was
				// stored before.
				if (PlayerPrefs.GetInt(Utils.keyDemoMode) == 1)
				{
					PlayerPrefs.SetString(Utils.keyLocationName, "Terrain_Zeltweg_Austria");
                    PlayerPrefs.SetString( Utils.keyPlayerPrefabPathOffline, "Prefabs/Aircrafts/glider_ASK21_player" );
				}
                camMover.SetCurrentPos( 3 );
				PlayerPrefs.SetInt(Utils.keyPlayOnline, 0);
				// Sent as a message, so LoadMissionSelect on this object or its children loads the
				// missions scene after one second.
				this.BroadcastMessage("LoadMissionSelect");
			break;
			case "tapFlyOnline":
                // Demo mode only moves the camera to position 5; the name window and online keys
                // are set only outside demo mode.
                if (PlayerPrefs.GetInt(Utils.keyDemoMode) == 1)
                {
                    camMover.SetCurrentPos(5);
                }
                else
                {
                    camMover.SetCurrentPos(4);
                    showWindowPlayerName = true;
                    PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
                    PlayerPrefs.SetInt(Utils.keyCompetitionMode, 0);
                }
			break;
		}
	}

	IEnumerator LoadMissionSelect(){
		yield return new WaitForSeconds( 1.0f );
        Application.LoadLevel("missions");
	}

	IEnumerator LoadLocationSelect(){
		yield return new WaitForSeconds( 1.0f );
		Application.LoadLevel( 3 );
	}


	#region Show Player Name Window

	void OnGUI(){
		if (showWindowPlayerName == true){
			// A width of 640 or less picks the half-size layout.
			if (Screen.width <= 640){
				DRAW_windowPlayerName_LOWRES();
			}else{
				DRAW_windowPlayerName_HIRES();
			}
		}
	}

	void DRAW_windowPlayerName_HIRES(){
		
		GUI.skin.font = hiResFont;
		// Rebuilt on every call from the screen size. A 1024 by 768 screen puts the 300-unit
		// window at x 362, y 84, with its bottom edge at the vertical centre.
		Rect window_pNameRect = new Rect( Screen.width/2 - 150.0f, Screen.height/2 - 300.0f, 300.0f, 300.0f );
		window_pNameRect = GUI.Window( 0, window_pNameRect , DRAW_windowPlayerName_HIRES_INSIDE, "Enter Your Name" );
	}
	void DRAW_windowPlayerName_HIRES_INSIDE ( int windowID){
		// The field keeps at most 8 characters.
		m_player_name = GUI.TextField( new Rect( 75.0f, 100.0f, 150.0f, 50.0f ), m_player_name, 8);
		if( GUI.Button ( new Rect(160.0f, 220.0f, 120.0f, 60.0f), "Connect") ){
			ButtonConnectOnclick();
		}
		if( GUI.Button ( new Rect(20.0f, 220.0f, 120.0f, 60.0f), "Abort") ){
			ButtonAbortOnclick();
		}
	}

	void DRAW_windowPlayerName_LOWRES(){
		
		GUI.skin.font = lowResFont;
		Rect window_pNameRect = new Rect( Screen.width/2 - 75.0f, Screen.height/2 - 150.0f, 150.0f, 150.0f );
		window_pNameRect = GUI.Window( 0, window_pNameRect , DRAW_windowPlayerName_LOWRES_INSIDE, "Enter Your Name" );
	}
	void DRAW_windowPlayerName_LOWRES_INSIDE ( int windowID){
		m_player_name = GUI.TextField( new Rect( 37.0f, 50.0f, 75.0f, 25.0f ), m_player_name, 8);
		if( GUI.Button ( new Rect(80.0f, 110.0f, 60.0f, 30.0f), "Connect") ){
			ButtonConnectOnclick();
		}
		if( GUI.Button ( new Rect(10.0f, 110.0f, 60.0f, 30.0f), "Abort") ){
			ButtonAbortOnclick();
		}
	}


	/// <summary>
	/// Only here is the name saved and online play confirmed, before LoadLocationSelect loads scene
	/// 3.
	/// </summary>
	void ButtonConnectOnclick(){
		showWindowPlayerName = false;
		PlayerPrefs.SetString( Utils.keyPlayerName, m_player_name );
        camMover.SetCurrentPos( 3 );
		PlayerPrefs.SetInt(Utils.keyRequestInstructor, 0);
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		this.BroadcastMessage("LoadLocationSelect");
	}
	/// <summary>
	/// Abort saves nothing and leaves keyPlayOnline as tapFlyOnline set it.
	/// </summary>
	void ButtonAbortOnclick(){
		showWindowPlayerName = false;
        camMover.SetCurrentPos( 1 );
	}



	#endregion
}
