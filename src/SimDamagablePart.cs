/*
 * Holds a part's health and turns hits and hard impacts into destruction. Damage messages carry
 * the amount in x and the side in y, and hits from the part's own side are ignored. Health is
 * clamped at zero and health_percent is rounded after every accepted hit. The first time health
 * reaches zero, the part spawns its effects and broadcasts Destroyed, optionally notifies its
 * parents, notifies the flight environment if it is the player, and may destroy itself. RePair
 * restores full health.
 */
using UnityEngine;

public class SimDamagablePart : MonoBehaviour {
    public GameObject flightEnv;
    public float mySide = 1f;

    public float health_total = 100f;
    public float health = 100f;
    public float health_percent;
    public bool autoDestroy;
    public bool isDestroyed;
    public GameObject Explosion_prefab;
    public GameObject Flame_prefab;
    public bool sendDestroyMessageUpward;
    public bool testDestroy;

    float destroyImpactSpeed = 10f;
    float destroyImpactSpeedWheels = 100f;

    // Use this for initialization
    void Start () {
        // flightEnv is used only when a player-tagged part is destroyed, and that call fails if no
        // FlightEnvironment object existed at Start.
        flightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
        health = health_total;
        // For example, 100 of 100 gives 100, and after a 37.4 hit, 62.6 rounds to 63.
        health_percent = Mathf.Round(health / health_total * 100f);
    }
	
	// Update is called once per frame
	void Update () {
	}

    void RePair()
    {
        health = health_total;
        health_percent = Mathf.Round(health / health_total * 100f);
    }

    void Damage(Vector2 vDamage)
    {
        float damageDelt = vDamage.x;
        float damageSide = vDamage.y;
        // Sides are compared as exact floats, so a hit is skipped only when its y equals mySide
        // exactly.
        if(damageSide == mySide){
            return;
        }
        if(gameObject.tag == Utils.tagPlayer)
        {
            Debug.Log("Player took damage: " + damageDelt);
            Camera.mainCamera.BroadcastMessage(Utils.eventShakeCamera, 5f);
        }
        health = health - damageDelt;

        if (health <= 0)
        {
            health = 0;
        }
        // isDestroyed lets this block run only once; later hits keep health at zero without
        // repeating the effects or messages.
        if (health == 0 && isDestroyed == false)
        {
            isDestroyed = true;
            health = 0;
            Explode();
            // Components such as SimDamagePartBlowUp react to Destroyed; DontRequireReceiver
            // avoids an error when no receiver exists.
            BroadcastMessage("Destroyed", SendMessageOptions.DontRequireReceiver);

            if (sendDestroyMessageUpward)
            {
                SendMessageUpwards("SimDamageDestroyed", gameObject, SendMessageOptions.DontRequireReceiver);
            }
            if (gameObject.tag == Utils.tagPlayer)
            {
                flightEnv.BroadcastMessage("PlayerDestroyed");
            }
            if (autoDestroy)
            {
                // Destroy is deferred, so the health_percent line below still runs in this call.
                Destroy(gameObject);
            }
        }
        health_percent = Mathf.Round(health / health_total * 100f);
    }
    void Explode()
    {
        if (Explosion_prefab)
        {
            Instantiate(Explosion_prefab, transform.position, Quaternion.identity);
        }
        if (Flame_prefab)
        {
            Instantiate(Flame_prefab, transform.position, Quaternion.identity);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            GameObject otherGo = contact.otherCollider.gameObject;
            GameObject thisGo = contact.thisCollider.gameObject;

            int otherLayerInt = otherGo.layer;
            
            // Only contacts with objects on these layers count as impacts; contacts on any other
            // layer cause no damage.
            if (otherLayerInt == (int)GameLayers.DefauleLayer || 
                otherLayerInt == (int)GameLayers.DebrisProjectile ||
                otherLayerInt == (int)GameLayers.IgnoreProjectile ||
                otherLayerInt == (int)GameLayers.IgnoreA2GProjectile ||
                otherLayerInt == (int)GameLayers.IgnoreA2AProjectile ||
                otherLayerInt == (int)GameLayers.ShellCasingColliders ||
                otherLayerInt == (int)GameLayers.MunitionColliders||
                otherLayerInt == (int)GameLayers.IgnoreSam)
            {                
              // An aim-spot contact ends the whole check, including any contacts not yet examined.
              if(otherGo.tag == Utils.tagAimSpotUSA || otherGo.tag == Utils.tagAimSpotNVA)
              {
                return;    
              }
                float damageSpeed;
                // A relative speed of 50 destroys the part when the touching collider is tagged as
                // the aircraft body, whose limit is 10, but not otherwise, where the limit is 100.
                if (thisGo.tag == Utils.tagMyAircraftBody)
                {
                    damageSpeed = destroyImpactSpeed;
                }else
                {
                    damageSpeed = destroyImpactSpeedWheels;
                }
                if (collision.relativeVelocity.magnitude > damageSpeed)
                {
                    Debug.Log("Exploded, collided with: " + otherGo.gameObject.name);
                    // Damage equal to health_total drives health to zero from any level at or
                    // below it; it is tagged side 0, so a part whose mySide is 0 skips it.
                    Damage(new Vector2(health_total, 0));
                }
            }
        }
    }
}
