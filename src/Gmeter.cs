using UnityEngine;

public class Gmeter : MonoBehaviour {

    public Transform tweight;
    public float GLoad;
    public Transform tNeedle;

    public float maxAngle = 228.855f;
    public float maxG = 5f;
    public float minG = -2f;

    private float angle;
    private float g;

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, 0.05f);
    }

    void SlowUpdate()
    {
        GLoad = -tweight.localPosition.y;
        g = GLoad;
        g = Mathf.Min(g, maxG);
        g = Mathf.Max(g, minG);

        // Lerp by the update interval eases the needle; negative G gives a negative angle, e.g.
        // -2 G is -2/5 of maxAngle.
        angle = Mathf.Lerp(angle, (g / maxG) * maxAngle, 0.05f);

        tNeedle.localEulerAngles = new Vector3(0, 0, angle);
    }
}
