/*
 * Shows the splash screen, skipping to camera position 1 when the skip key is set, and shows a
 * stored return message once.
 */
using UnityEngine;
using System.Collections;

public class splashManager : MonoBehaviour {
	public CameraMover camMover;	
    public TextMesh returnMessage;
	void Start(){
		if (PlayerPrefs.HasKey(Utils.keySkipSplash) == true){
			PlayerPrefs.DeleteKey(Utils.keySkipSplash);
			camMover.SetCurrentPos( 1 );
		}
        if (PlayerPrefs.HasKey(Utils.keyReturnMessage) == true){
            string str = PlayerPrefs.GetString(Utils.keyReturnMessage);
            // Deleted before display, so the message appears on one visit only.
            PlayerPrefs.DeleteKey(Utils.keyReturnMessage);
            this.BroadcastMessage("ShowReturnMessage", str);
        }else{
            returnMessage.text = string.Empty;
            returnMessage.gameObject.SetActive(false);
        }
	}
    /// <summary>
    /// Keeps the message up for five seconds, then clears and hides it again.
    /// </summary>
    IEnumerator ShowReturnMessage( string msg )
    {
        returnMessage.text = msg;
        returnMessage.gameObject.SetActive(true);
        yield return new WaitForSeconds(5.0F);
        returnMessage.text = string.Empty;
        returnMessage.gameObject.SetActive(false);
    }

	void TouchTap(string source){
		switch (source){
		case "backGround":
			camMover.SetCurrentPos( 1 );
		break;
		}// switch
	}	
}
