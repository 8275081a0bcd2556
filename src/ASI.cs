/*
 * Points an airspeed needle through a lookup table. Each tick the aircraft's forward airspeed is
 * converted from m/s to knots and mapped through speedTable to an angle. That angle is optionally
 * negated and added to one axis of the needle's rotation as captured at Start.
 */
using UnityEngine;

public class ASI : MonoBehaviour
{
    public bool debug;

    public SimAircraft aircraft;

    public GameObject objIndicator;
    public bool isReverse;

    private Transform t;

    public float speed;

    public float[] speedTable;

    private Vector3 orgAngles;
    private float angle;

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
        if (!debug)
        {
            speed = aircraft.fwdAirspeed * 1.9438444f;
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
    /// speedTable[i] is the needle angle at i * UnitPerDash, and the result lies on the straight
    /// line through the two entries bracketing speed. Example with UnitPerDash 100 and table {0,
    /// 30, 90}: speed 150 gives index 1.5, a 1, b 2, h 60, k -30, result 60.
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
    /// Out-of-range indexes clamp to the first or last entry, so speeds outside the table hold the
    /// end value; the table needs at least one entry.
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
