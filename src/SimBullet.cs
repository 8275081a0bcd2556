/*
 * A projectile that acts on its first qualifying trigger contact. It sends its damage and side up
 * the hit object's hierarchy, spawns one impact effect and destroys itself. SetSide lets the
 * firing gun set the side after the bullet is instantiated.
 */
using UnityEngine;

public class SimBullet : MonoBehaviour
{
    public GameObject splashOnTerrain;
    public GameObject splashOnMetal;
    public GameObject splashExplosive;
    public float mySide = 1f;
    public bool isExplosive = true;
    public float damage = 7f;
    float spawnTime;
    Transform tr;
    void OnEnable()
    {
        tr = transform;
        spawnTime = Time.time;
    }
    void SetSide(float side)
    {
        mySide = side;
    }    

    void OnTriggerEnter(Collider other)
    {
        // Uses the same layer and aim-spot filter as the bomb, but with no arming delay.
        if (other.gameObject.layer != (int)GameLayers.LogicAircraftColliders && other.gameObject.layer != (int)GameLayers.AircraftTerrain && other.gameObject.layer != (int)GameLayers.IgnoreAll
            && other.tag != Utils.tagAimSpotUSA && other.tag != Utils.tagAimSpotNVA)
        {
            other.SendMessageUpwards("Damage", new Vector2(damage, mySide), SendMessageOptions.DontRequireReceiver);            

            // An explosive bullet always uses the explosive effect, whatever it hits.
            if (isExplosive)
            {    
                Instantiate(splashExplosive, tr.position, Quaternion.identity);
            }
            else
            {
                // Collider.material returns an instanced physics material whose name carries the "
                // (Instance)" suffix, so this matches a material named Metal.
                if (other.material.name == "Metal (Instance)")
                {
                    Instantiate(splashOnMetal, tr.position, Quaternion.identity);
                }
                else
                {
                    Instantiate(splashOnTerrain, tr.position, Quaternion.identity);
                }
            }
            Destroy(gameObject);
        }
    }
}
