/*
 * A projectile that can turn toward a target. After half a second of flight it bursts on trigger
 * contact and sends its damage and side to every collider within damageRadius. It then spawns an
 * explosion and destroys itself.
 */
using UnityEngine;

public class SimRocket : MonoBehaviour {
    public GameObject ExplosionPrefab;
    public float mySide =1f;
    public float damage = 32f;
    public float damageRadius = 50f;
    public bool isGuided;
    public Transform myTarget;

    bool isTracking;
    Transform tr;
    float startTime;

    void SetSide(float side)
    {
        mySide = side;
    }
    void OnEnable()
    {
        tr = transform;
        startTime = Time.time;
    }
    void OnTriggerEnter(Collider other)
    {
        // Entering a trigger and leaving one both run the same detonation check.
        OnTriggerExit(other);
    }
    void OnTriggerExit(Collider other)
    {
        if (Time.time - startTime > 0.5f && other.gameObject.layer != (int)GameLayers.LogicAircraftColliders && other.gameObject.layer != (int)GameLayers.AircraftTerrain && other.gameObject.layer != (int)GameLayers.IgnoreAll
            && other.tag != Utils.tagAimSpotUSA && other.tag != Utils.tagAimSpotNVA)
        {
            // Unlike the bomb, every collider in range takes the full damage, 32 by default,
            // regardless of distance.
            Collider[] splashHits = Physics.OverlapSphere(tr.position,damageRadius);
            foreach (Collider hitCollider in splashHits)
            {
                hitCollider.SendMessageUpwards("Damage", new Vector2(damage,mySide), SendMessageOptions.DontRequireReceiver);
            }
            Instantiate(ExplosionPrefab, tr.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
      
            // isTracking is set on every step, so steering depends only on isGuided and whether a
            // target is set.
            isTracking = true;
        
        if (myTarget != null && isGuided && isTracking)
        {
            // This only turns the transform to face the target each physics step.
            tr.LookAt(myTarget);
        }
    }
    void SetTarget(Transform newTarget)
    {
        myTarget = newTarget;
    }
}
