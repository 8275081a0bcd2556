/*
 * A bomb that stays attached until a Fire message, then detaches and falls free. It detonates on
 * its first qualifying trigger contact, sends distance-reduced damage to every collider found
 * within damageRadius, and replaces itself with an explosion. Start turns off collisions between
 * the bomb and each listed collider.
 */
using UnityEngine;

public class SimBomb : MonoBehaviour
{
    public GameObject Explosion_prefab;
    public float mySide = 1f;
    public float damage = 10000f;
    public float damageRadius = 100f;
    public Collider[] collidersToIgnore;
    bool isArmed;
    float dropTime;

    void Start()
    {
        if (collidersToIgnore != null)
       {
            foreach (Collider ignoredCollider in collidersToIgnore)
            {
                Physics.IgnoreCollision(gameObject.collider, ignoredCollider);
            }
        }
    }

    void Fire()
    {
        // Removing both joints and the parent lets the rigidbody fall free, and a random torque of
        // up to 200 on each axis sets it tumbling.
        Destroy(gameObject.GetComponent<FixedJoint>());
        Destroy(gameObject.GetComponent<HingeJoint>());
        if (audio)
        {
            audio.Play();
        }
        isArmed = true;
        dropTime = Time.time;
        rigidbody.AddRelativeTorque(new Vector3(Random.Range(0f, 200f), Random.Range(0f, 200f), Random.Range(0f, 200f)));
        transform.parent = null;
    }

    void OnTriggerEnter(Collider other)
    {
        // Detonation needs an armed bomb, more than one second since release, and a collider that
        // is neither on the aircraft-logic, aircraft-terrain or ignore-all layers nor tagged as an
        // aim spot.
        if (Time.time - dropTime > 1f && isArmed && other.gameObject.layer != (int)GameLayers.LogicAircraftColliders && other.gameObject.layer != (int)GameLayers.AircraftTerrain && other.gameObject.layer != (int)GameLayers.IgnoreAll
            && other.tag != Utils.tagAimSpotUSA && other.tag != Utils.tagAimSpotNVA)
        {
            Collider[] splashHits = Physics.OverlapSphere(transform.position, damageRadius);
            foreach (Collider hitCollider in splashHits)
            {
                // Damage drops by one per unit of distance to the hit object's origin, so a
                // collider 40 units away takes 9960 of 10000; the value never goes below zero.
                float splashDamage = (damage - Vector3.Distance(hitCollider.transform.position, transform.position));
                if (splashDamage <= 0f)
                {
                    splashDamage = 0f;
                }                
                // The Vector2 carries the damage in x and the bomb's side in y, which the
                // receivers use to skip same-side hits.
                hitCollider.SendMessageUpwards("Damage", new Vector2(splashDamage, mySide), SendMessageOptions.DontRequireReceiver);
            }
            Destroy(gameObject);
            Instantiate(Explosion_prefab, transform.position, Quaternion.identity);
        }
    }
}
