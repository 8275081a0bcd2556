/*
 * Activates this object's children only while the Player-tagged object is within minDistance.
 * Start deactivates every child, then SlowUpdate runs once a second from one second in. SlowUpdate
 * finds the player lazily and compares distances. The enable field records the current state, so
 * children are switched only when the threshold is crossed and not on every tick.
 */
using UnityEngine;

public class PlayerDistanceGroupManager : MonoBehaviour
{
    public GameObject player;
    Transform tPlayer;
    Transform t;
    public float minDistance = 5000;
    public float playerDistance;
    public bool enable;
    // Use this for initialization
    void Start()
    {
        t = transform;
        InvokeRepeating("SlowUpdate",1,1);
        enable_children(false);
    }

    void SlowUpdate()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // If no Player-tagged object exists yet, the search repeats on each tick until one
            // appears.
            if (player)
            {
                tPlayer = player.transform;
            }
        }
        if (tPlayer)
        {
            // With minDistance 5000, a player 4800 away turns the children on and one at 5200
            // turns them off; exactly 5000 counts as in range.
            playerDistance = Vector3.Distance(tPlayer.position,t.position);
            if(playerDistance <= minDistance && enable == false)
            {
                enable_children(true);
            }else if(playerDistance > minDistance && enable)
            {
                enable_children(false);
            }
        }
    }
    

    void enable_children(bool status)
    {
        enable = status;
        for (var i = 0; i < t.childCount; i++)
        {
            var g = t.GetChild(i);
            g.gameObject.SetActive(status);
        }
    }
}
