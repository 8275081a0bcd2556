/*
 * Shows how many pilots are online by summing player counts over all rooms Photon lists, refreshed
 * once a second while connected. QueryStats resets the text, disconnects, and reconnects after
 * three seconds under a new game version name, so counts come from that version's rooms.
 */
using UnityEngine;
using System.Collections;

public class NetworkStats : MonoBehaviour
{
	public TextMesh textDisplay;
	private string defaultText;
	public string singularPostFix = " pilot online";
	public string pluralPostFix = " pilots online";
	public string networkName = "v1.4_Terrain_Zeltweg_Autria";
	
	void Awake ()
	{
		defaultText = textDisplay.text;
	}
	
	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 1.0f, 1.0f);
	}
	
	public void QueryStats (string gameVersion)
	{
		//clean up network string before get latest
		textDisplay.text = defaultText;
		networkName = gameVersion;
		
		if (PhotonNetwork.connected)
			PhotonNetwork.Disconnect ();
		
		BroadcastMessage ("DelayConnect", 3.0f);
	}
	
	IEnumerator DelayConnect (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		PhotonNetwork.ConnectUsingSettings (networkName);
	}
	
	void OnDestroy ()
	{
		if (PhotonNetwork.connected)
			PhotonNetwork.Disconnect ();
	}
	
	void SlowUpdate ()
	{
		//update stat display
		if (PhotonNetwork.connected) {
			int totallPlayer = 0;
			foreach (RoomInfo room in PhotonNetwork.GetRoomList()) {
				totallPlayer += room.playerCount;
			}
			string statText;
			// Zero and one both use the singular suffix, so zero players reads "0 pilot online".
			if (totallPlayer <= 1)
				statText = totallPlayer.ToString () + singularPostFix;
			else
				statText = totallPlayer.ToString () + pluralPostFix;
			
			textDisplay.text = statText;
			
		}
	}
	
	public void disable ()
	{
		textDisplay.gameObject.SetActive (false);
	}
}
