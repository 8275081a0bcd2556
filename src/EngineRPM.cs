/*
 * Points an engine RPM needle through a lookup table. Each tick the engine's RPM is scaled and
 * interpolated through speedTable into an angle. The angle is optionally negated and added to one
 * axis of the needle's rotation as captured at Start, and the other axes keep their Start values.
 */
using UnityEngine;


public class EngineRPM : MonoBehaviour
{
    public bool debug;

    public SimTurbineEngine engine;

    public GameObject objIndicator;
    public bool isReverse;

    private Transform t;

    public float speed;

    public float[] speedTable;

    private Vector3 orgAngles;
    private float angle;

    public float RPM_multiply = 1f;

    public float UnitPerDash = 100.0f;
    public string RotateAxis = "Z";

    private float updatePeriod = 0.05f;

    void Start()
    {
        t = objIndicator.transform;
        orgAngles = t.transform.localEulerAngles;

        InvokeRepeating("SlowUpdate", 0, updatePeriod);
    }

    void SlowUpdate()
    {
        // RPM_multiply rescales the engine's reading into the table's units before lookup; a
        // debug speed is set in those units.
        if (!debug)
        {
            speed = RPM_multiply * engine.engineRPM;
        }

        angle = getSpeedFromTable(speed, speedTable);
        if (isReverse)
        {
            angle = -angle;
        }

        switch (RotateAxis)
        {
            case "X":
                t.localEulerAngles = new Vector3(orgAngles.x + angle,
                                            orgAngles.y,
                                            orgAngles.z);

                break;

            case "Y":
                t.localEulerAngles = new Vector3(orgAngles.x,
                                            orgAngles.y + angle,
                                            orgAngles.z);
                break;

            case "Z":
                t.localEulerAngles = new Vector3(orgAngles.x,
                                            orgAngles.y,
                                            orgAngles.z + angle);
                break;
        }
    }

    /// <summary>
    /// Linear interpolation between table entries UnitPerDash apart, entry i being the angle at i *
    /// UnitPerDash. Example with UnitPerDash 1000 and table {0, 100, 160}: 500 gives 50. 2500 gives
    /// index 2.5, a 2 and b 3, both of which clamp to entry 2, so h is 0 and the result stays 160.
    /// </summary>
    private float getSpeedFromTable(float speed, float[] data)
    {
        float index = speed / UnitPerDash;
        float a = Mathf.CeilToInt(index) - 1;
        float b = Mathf.CeilToInt(index);

        float lVAt = lookUp((int)a, data);
        float rVAt = lookUp((int)b, data);

        float h = rVAt - lVAt;
        float k = lVAt - h * a;

        return h * index + k;
    }

    /// <summary>
    /// Clamps to the ends of the table, so at least one entry is required.
    /// </summary>
    private float lookUp(int index, float[] data)
    {
        // below min
        if (index < 0) { index = 0; }
        // above max
        if (index >= data.Length) { index = data.Length - 1; }

        return data[index];
    }
}
