/*
 * Back returns the menu camera to position 1.
 */
using UnityEngine;

public class readmeManager : MonoBehaviour {
	public CameraMover camMover;	

	void TouchTap(string source){
		switch (source){
		case "tapBack":
			camMover.SetCurrentPos( 1 );
			break;
		}// switch
	}	
}
