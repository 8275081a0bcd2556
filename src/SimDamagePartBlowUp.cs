/*
 * Replaces this object with its ruin prefab the first time a Destroyed message arrives. The ruin
 * takes over this rigidbody's velocity and angular velocity, so the wreck keeps moving.
 */
using UnityEngine;

public class SimDamagePartBlowUp : MonoBehaviour {
    public GameObject ruin_prefab;
    public bool isDestroyed;

    void Destroyed()
    {
        if (isDestroyed == false){
            isDestroyed = true;
            GameObject goRuins = (GameObject)Instantiate(ruin_prefab, transform.position, transform.rotation);
            goRuins.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
            goRuins.rigidbody.velocity = rigidbody.velocity;
            goRuins.rigidbody.angularVelocity = rigidbody.angularVelocity;            
            Destroy(gameObject);            
        }
    }
       
}
