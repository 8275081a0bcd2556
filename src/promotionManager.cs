/*
 * Handles two buttons: Back returns the menu camera to position 1, and the other opens a store
 * page.
 */
using UnityEngine;

public class promotionManager : MonoBehaviour {
	public CameraMover camMover;	

	void TouchTap(string source){
		switch (source){
		case "tapBack":
			camMover.SetCurrentPos( 1 );
			break;
		case "tapDownloadFullVersion":
			Application.OpenURL("https://itunes.apple.com/us/app/xtreme-soaring-3d/id587166513?ls=1&mt=8");
			break;
		}// switch
	}	
}
