/*
 * Exposes two Inspector-assigned arrays of GameObjects as component fields.
 */
using UnityEngine;

public class PlatformSpecificPartRenderManager : MonoBehaviour
{
    public GameObject[] partsToDisable;
    public GameObject[] partsToEnable;
    // Use this for initialization
    void Start()
    {
    }
}
