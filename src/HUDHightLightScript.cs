/*
 * Labels nearby objects on screen with the immediate-mode GUI. Every two seconds a sphere overlap
 * of radarRadius around this object refreshes the cached colliders. Each OnGUI pass then filters
 * them by tag, projects each remaining one through the main camera, and draws a marker and a label
 * there. The label shows the owner's name when a Photon connection is up, and otherwise range or
 * health.
 */
using UnityEngine;

public class HUDHightLightScript : MonoBehaviour
{
    public LayerMask layerMask;

    public Collider[] cacheTargetColliders;

    public Texture2D texture;
    public Color markColor = Color.blue;
    private float healthRange = 1500f;
    private float distRange = 4000f;
    public string objectTag;
    private Transform t;

    public float radarRadius = 100000f;

    void Start()
    {
        t = transform;
        InvokeRepeating("SlowUpdate", 0f, 2f);
    }

    void SlowUpdate()
    {
        // Only objects on layerMask are kept; between refreshes the cache can hold colliders
        // destroyed since, which the null check below drops.
        cacheTargetColliders = Physics.OverlapSphere(t.position, radarRadius, layerMask.value);
    }

    void OnGUI()
    {
        foreach (Collider hit in cacheTargetColliders)
        {
            if (hit != null)
            {
                GameObject target = hit.gameObject;

                if (target != null)
                {
                    if (target.tag != "aimSpotUSA" && target.tag != "aimSpotNVA")
                    {
                        // With no objectTag only Untagged objects are marked; otherwise the tag
                        // must match exactly. The aimSpot tags are excluded either way.
                        if (objectTag == null || objectTag == string.Empty)
                        {
                            if (target.tag == "Untagged")
                            {
                                highlightTarget(target);
                            }
                        }
                        else
                        {
                            if (target.tag == objectTag)
                            {
                                highlightTarget(target);
                            }
                        }

                    }
                }
            }
        }
    }

    void highlightTarget(GameObject go)
    {
        Camera cam = Camera.main;
        if (go == null) { return; }
        if (cam == null) { return; }

        Vector3 dir = go.transform.position - cam.transform.position;
        float dot = Vector3.Dot(cam.transform.forward, dir);

        Vector3 screenpoint = cam.WorldToScreenPoint(go.transform.position);
        float tx = screenpoint.x;
        // Screen coordinates start at the bottom left and GUI ones at the top left, so y is
        // flipped.
        float ty = Screen.height - screenpoint.y;


        // Only objects in front of the camera are drawn; off-screen ones are pinned 25 pixels
        // inside the screen edge.
        if (dot > 0f)
        {
            if (tx > Screen.width - 25f) { tx = Screen.width - 25f; }
            if (tx < 25f) { tx = 25f; }
            if (ty < 25f) { ty = 25f; }
            if (ty > Screen.height - 25f) { ty = Screen.height - 25f; }

            DrawHighlight(tx, ty, go);
        }
    }

    // Draws highlight around a target with range and message
    void DrawHighlight(float tx, float ty, GameObject go)
    {
        // Range is measured from this object, not the camera, and rounded to whole metres.
        float rng = Mathf.Round(Vector3.Distance(t.position, go.transform.position));

        SimDamagablePart damagable = go.GetComponent<SimDamagablePart>();

        // target bound
        if (texture)
        {
            GUI.DrawTexture(new Rect(tx - 16, ty - 32, 32, 32), texture);
        }

        // GUI.color stays set for the rest of this OnGUI pass, so it also tints the later labels.
        GUI.color = markColor;

        if (PhotonNetwork.connected)
        {
            OwnerInfo ownInfo = go.GetComponent<OwnerInfo>();

            if (ownInfo)
            {
                GUI.Label(new Rect(tx, ty + 10, 100, 100), ownInfo.ownerName);
            }
        }
        else
        {
            // Show info
            if (texture)
            {
                // 1,852 m gives 1.00 nm.
                GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0.00}nm", rng * 0.000539957f));
            }
            else
            {
                // Without a texture the label depends on range. Beyond distRange (4000 m) it shows
                // the name. Beyond healthRange (1500 m), or when there is no SimDamagablePart, it
                // shows the range in nm, and otherwise health percent. At 2000 m it shows 1.08nm.
                if (rng > distRange)
                {
                    GUI.Label(new Rect(tx, ty + 10, 100, 100), go.name);
                }
                else if (rng > healthRange || damagable == null)
                {
                    GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0.00}nm", rng * 0.000539957f));
                }
                else if (rng <= healthRange && damagable != null)
                {
                    GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0}%", damagable.health_percent));
                }
            }
        }
    }
}
