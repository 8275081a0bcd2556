/*
 * Acts as a trigger zone: a Player-tagged collider that enters gets ReLoad and RePair, and two
 * status lines go up this object's hierarchy through showText.
 */
using UnityEngine;

public class Reload : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.BroadcastMessage("ReLoad");
            other.BroadcastMessage("RePair");
            SendMessageUpwards("showText", "Aircraft Reloaded");
            SendMessageUpwards("showText", "Aircraft Repaired");
        }
    }
}
