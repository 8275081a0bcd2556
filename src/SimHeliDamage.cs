/*
 * Adds a helicopter failure sequence on top of SimDamagablePart. When an enemy hit finds
 * health_percent at or below 20, the alarm plays and burning starts. On the first such hit the
 * component also attaches smoke and flame effects and broadcasts Explode. It then fails either a
 * random rotor or, immediately, a random engine. After that, burning keeps dealing damage over
 * time.
 */
using UnityEngine;

public class SimHeliDamage : MonoBehaviour {
    public SimDamagablePart simDamagable;

    public GameObject[] smokeFlames;
    public AudioSource alarm;
    public GameObject[] rotors;
    public GameObject[] engines;

    float minimumHealth = 20f;

    bool isExploded;
    bool isBurning;
    public bool test;
    void Damage(Vector2 vDamage)
    {
        float damageSide = vDamage.y;
        if (damageSide == simDamagable.mySide)
        {
            return;
        }


        if (simDamagable.health_percent <= minimumHealth)
        {
            if (isBurning == false)
            {
                isBurning = true;
                // The interval is drawn once, between 2 and 5 seconds, and kept for the whole
                // burn.
                InvokeRepeating("BurnUpdate",0,UnityEngine.Random.Range(2f, 5f));
            }

            if(alarm){
                alarm.Play();
            }

            if (isExploded == false)
            {            
                foreach (GameObject go in smokeFlames)
                {
                    GameObject goNew = (GameObject)Instantiate(go);
                    goNew.transform.parent = transform;
                    goNew.transform.localPosition = Vector3.zero;
                }
                BroadcastMessage("Explode");
                isExploded = true;

                // The integer Range excludes its upper bound, so 1 or 2: rotor or engine failure.
                int resultRandom = UnityEngine.Random.Range(1, 3);
                switch (resultRandom)
                {
                    // A rotor failure is followed by an engine failure 5 to 9 seconds later, since
                    // the integer upper bound is excluded.
                    case 1: rotors[UnityEngine.Random.Range(0, rotors.Length)].BroadcastMessage("RotorFailed"); Invoke("EngineFailNow", UnityEngine.Random.Range(5,10)); break;
                    case 2: EngineFailNow(); break;
                }
            }
        }        
    }
    void BurnUpdate()
    {
        // Each tick deals 1% of health_total with side 0, e.g. 1 point for a total of 100, and the
        // broadcast also reaches this component's own Damage.
        BroadcastMessage("Damage", new Vector2(0.01f * simDamagable.health_total,0f));  
    }
    void EngineFailNow()
    {
        engines[UnityEngine.Random.Range(0, engines.Length)].BroadcastMessage("EngineFailed");
    }
}
