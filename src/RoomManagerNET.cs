/*
 * Reports players joining or leaving the Photon room by logging the event and broadcasting
 * showText with the player's name to this object and its children.
 */
using UnityEngine;

public class RoomManagerNET : MonoBehaviour
{
    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        Debug.Log("OnPhotonPlayerConnected");
        BroadcastMessage("showText",newPlayer.name + " has joined.");
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer leftPlayer)
    {
        Debug.Log("OnPhotonPlayerDisconnected");
        BroadcastMessage("showText",leftPlayer.name + " has left.");
    }
}
