/*
 * Points a vertical-speed needle 20 times a second. The aircraft's vertical speed is converted to
 * feet per minute, scaled so maxSpeed_fpm reaches maxAngle, clamped, optionally negated and
 * written into one Euler component.
 */
using UnityEngine;

public class VSI : MonoBehaviour
{
    public SimAircraft aircraft;
    public Transform indicator;
    public bool isReverse;

    public float maxAngle = 180f;
    public float minAngle = -180;
    public float maxSpeed_fpm = 6000f;  // fpm
    public string rotateAxis = "Z";

    private float vs_fpm;

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, 0.05f);
    }

    void SlowUpdate()
    {
        // clamping
        vs_fpm = aircraft.verticalSpeed * 196.85039f;
        // 196.85039 converts m/s to ft/min, so 5 m/s is about 984 fpm, giving 180 * 984 / 6000 =
        // 29.5 degrees. Beyond 6000 fpm the needle stops at 180 or -180.
        float angle = maxAngle * (vs_fpm / maxSpeed_fpm);
        if (angle > maxAngle) { angle = maxAngle; }
        if (angle < minAngle) { angle = minAngle; }

        if (isReverse)
        {
            angle = -angle;
        }

        switch (rotateAxis)
        {
            case "Z":
                indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, indicator.localEulerAngles.y, angle);

                break;

            case "Y":
                indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, angle, indicator.localEulerAngles.z);

                break;

            case "X":
                indicator.localEulerAngles = new Vector3(angle, indicator.localEulerAngles.y, indicator.localEulerAngles.z);

                break;
        }
    }
}
