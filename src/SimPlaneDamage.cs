/*
 * Adds an aircraft failure sequence on top of SimDamagablePart. At Start each plane draws its own
 * failure threshold between minimumHealthMin and minimumHealthMax. When an enemy hit finds
 * health_percent at or below that threshold, the alarm plays. The first such hit attaches smoke
 * and flames, broadcasts Explode and picks one of four failures.
 */
using UnityEngine;

public class SimPlaneDamage : MonoBehaviour
{
    public GameObject[] smokeFlames;
    public GameObject[] LeftWings;
    public GameObject[] RightWings;
    public GameObject[] Engines;
    public GameObject[] Elevators;
    public SimDamagablePart simDamagable;
    public AudioSource alarm;

    public float minimumHealth;
    public float minimumHealthMin = 5f;
    public float minimumHealthMax = 15f;

    bool isExploded;
    public bool test;
    void Start()
    {
        // The float Range can return any value in the span, e.g. 9.3, so planes fail at different
        // health levels.
        minimumHealth = UnityEngine.Random.Range(minimumHealthMin, minimumHealthMax);
    }
    void Damage(Vector2 vDamage)
    {
        float damageSide = vDamage.y;
        if (damageSide == simDamagable.mySide)
        {
            return;
        }
        if (simDamagable.health_percent <= minimumHealth)
        {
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

                // The integer Range(1, 5) yields 1 to 4, one per case: left wing, right wing, all
                // engines, or elevators.
                int resultRandom = UnityEngine.Random.Range(1, 5);
                switch (resultRandom)
                {
                    case 1: foreach (GameObject go in LeftWings) { go.SetActive(false); } break;
                    case 2: foreach (GameObject go in RightWings) { go.SetActive(false); } break;
                    case 3: foreach (GameObject go in Engines) { go.BroadcastMessage("EngineFailed"); } break;
                    case 4: foreach (GameObject go in Elevators) { go.SetActive(false); } break;
                }
            }
        }
    }
}
