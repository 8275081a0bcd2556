/*
 * Turns up to three altimeter needles from the aircraft's altitude in feet. The slowest needle
 * makes one turn per 100,000 ft, the middle one per 10,000 ft within the current ten-thousand
 * band, and the fastest per 1,000 ft within the current thousand. Each needle keeps its other two
 * rotation components from Start, and a missing needle is skipped.
 */
using UnityEngine;

public class ALT : MonoBehaviour
{
    public SimAircraft aircraft;

    public Transform indicator0000;
    public Transform indicator000;
    public Transform indicator00;
    
    public bool isReverse;
    public float alt;

    private Vector3 org00;
    private Vector3 org000;
    private Vector3 org0000;

    public string RotateAxis = "Z";
    public float updatePeriod = 0.025f;

    void Start()
    {
        // updatePeriod is read only here, so changing it later has no effect on the repeat rate.
        InvokeRepeating("SlowUpdate", 0, updatePeriod);

        if (indicator00) { org00 = indicator00.transform.localEulerAngles; }
        if (indicator000) { org000 = indicator000.transform.localEulerAngles; }
        if (indicator0000) { org0000 = indicator0000.transform.localEulerAngles; }
    }

    void SlowUpdate()
    {
        // 3.28084 converts metres to feet.
        alt = aircraft.altitude * 3.28084f;

        float angle10000 = 360 * (alt / 100000);
        int alt10000 = (int)(alt / 10000);

        // Worked at 12,345 ft: angle10000 = 44.4, alt10000 = 1, angle1000 = 360 * 2345 / 10000 =
        // 84.4, alt1000 = 12, angle100 = 360 * 345 / 1000 = 124.2 degrees.
        float angle1000 = 360 * ((alt - alt10000 * 10000) / 10000);
        int alt1000 = (int)(alt / 1000);

        float angle100 = 360 * ((alt - alt1000 * 1000) / 1000);

        // The switch below negates every angle again, so by default needles turn by the negative
        // angle and isReverse makes them turn by the positive one.
        if (isReverse)
        {
            angle100 = -angle100;
        }
        if (isReverse)
        {
            angle1000 = -angle1000;
        }
        if (isReverse)
        {
            angle10000 = -angle10000;
        }

        switch (RotateAxis)
        {
            case "X":
                if (indicator0000)
                {
                    indicator0000.localEulerAngles = new Vector3(-angle10000, org0000.y, org0000.z);
                }
                if (indicator000)
                {
                    indicator000.localEulerAngles = new Vector3(-angle1000, org000.y, org000.z);
                }
                if (indicator00)
                {
                    indicator00.localEulerAngles = new Vector3(-angle100, org00.y, org00.z);
                }

                break;

            case "Y":
                if (indicator0000)
                {
                    indicator0000.localEulerAngles = new Vector3(org0000.x, -angle10000, org0000.z);
                }
                if (indicator000)
                {
                    indicator000.localEulerAngles = new Vector3(org000.x, -angle1000, org000.z);
                }
                if (indicator00)
                {
                    indicator00.localEulerAngles = new Vector3(org00.x, -angle100, org00.z);
                }

                break;

            case "Z":
                if (indicator0000)
                {
                    indicator0000.localEulerAngles = new Vector3(org0000.x, org0000.y, -angle10000);
                }
                if (indicator000)
                {
                    indicator000.localEulerAngles = new Vector3(org000.x, org000.y, -angle1000);
                }
                if (indicator00)
                {
                    indicator00.localEulerAngles = new Vector3(org00.x, org00.y, -angle100);
                }

                break;
        }
    }
}
