/*
 * Shows the linked part's health percentage on a TextMesh found by the uiDisplayHealth tag,
 * refreshing it once a second from the start.
 */
using UnityEngine;
public class SimDamageDisplay : MonoBehaviour
{
    public SimDamagablePart damagablePart;
    TextMesh uiDisplayHealth;
    // Use this for initialization
    void Start()
    {
        uiDisplayHealth = GameObject.FindGameObjectWithTag("uiDisplayHealth").GetComponent<TextMesh>();
        InvokeRepeating("SlowUpdate", 0f, 1f);
    }

    void SlowUpdate()
    {
        uiDisplayHealth.text = "Health " + damagablePart.health_percent + "%";
    }
}
