/*
 * Simulates a glider variometer, where a smoothed total-energy climb rate drives a needle and an
 * audio tone each physics step. The rate adds altitude change to a weighted airspeed change and
 * eases toward that sum. Climb at or above varioMinLift beeps faster as it grows, sink below
 * varioMinSink gives a steady tone, and anything between is silent.
 */
using UnityEngine;

public class SimVario : MonoBehaviour
{
    public Rigidbody myRigid;

    public SimAircraft aircraft;

    public Transform indicator;

    private float varioValue;

    public float varioMinLift;

    public float varioMaxVolume = 0.75f;
    public float maxAngle = 120f;
    public float minAngle;
    public float maxSpeed = 5.14444f; // 10 knots
    public string RotateAxis = "Y";
    public float varioPitchSense = 0.2f;
    public float varioPitchOffset = 1.3f;
    public float varioFreqSense = 0.05f;

    public bool isReverse;

    public float varioSmooth = 2f;
    public float varioTE_comp = 3f;
    public float varioMinSink = -1f;

    private float altitude;
    private float prevAlt;
    private float prevAlt2;

    private float prevSpd;

    private Vector2 prevPos;

    public float glideRatio;

    private float counter;
    private float max_counter;

    private float fwdAirspeed;

    void Start()
    {
        altitude = aircraft.altitude;
        prevAlt = altitude;

        audio.Play();
    }

    /// <summary>
    /// Glide ratio as horizontal distance over altitude lost since the previous call; a climb gives
    /// a negative ratio, and zero altitude change gives infinity.
    /// </summary>
    void UpdateOneSecond()
    {
        // glideRatio calculation
        // caclulate per 1 second interval
        float alt = aircraft.altitude;
        Vector2 curPos = new Vector2(myRigid.transform.position.x, myRigid.transform.position.z);
        float dist = Vector2.Distance(curPos, prevPos);
        float altChange = prevAlt2 - alt;

        Debug.Log(altChange);

        glideRatio = dist / altChange;

        prevPos = curPos;
        prevAlt2 = alt;
    }

    void FixedUpdate()
    {
        fwdAirspeed = aircraft.fwdAirspeed;

        altitude = aircraft.altitude;

        // Inside FixedUpdate, Time.deltaTime is the fixed step. The speed term, weighted by
        // varioTE_comp, counts speed gained as climb and speed lost as sink.
        float dV_alt = (altitude - prevAlt) / Time.deltaTime;
        float dV_spd = ((fwdAirspeed - prevSpd) / Time.deltaTime) * varioTE_comp;

        // With a 0.02 s step and varioSmooth 2, the value moves 4% of the way to the new rate each
        // step.
        varioValue = Mathf.Lerp(varioValue, dV_alt + dV_spd, (Time.deltaTime * varioSmooth));

        glideRatio = -fwdAirspeed / varioValue;

        // clamp
        varioValue = Mathf.Min(maxSpeed, varioValue);
        varioValue = Mathf.Max(-maxSpeed, varioValue);

        // pitch
        audio.pitch = (varioValue * varioPitchSense) + varioPitchOffset;

        prevSpd = fwdAirspeed;
        prevAlt = altitude;

        if (varioValue >= varioMinLift)
        {
            // counter counts physics steps, and the volume toggles once it exceeds 1 / (v *
            // varioFreqSense): at 2 m/s and 0.05 that is 10, so the tone flips on or off every 11
            // steps.
            max_counter = 1 / (varioValue * varioFreqSense);
            counter = counter + 1;

            if (counter > max_counter)
            {
                if (audio.volume != 0)
                {
                    audio.volume = 0;
                }
                else
                {
                    audio.volume = varioMaxVolume;
                }

                counter = 0f;
            }
        }
        else if (varioValue < varioMinSink)
        {
            audio.volume = varioMaxVolume;
        }
        else
        {
            audio.volume = 0;
        }

        //- Indicator -//
        float angle = maxAngle * ((varioValue / maxSpeed) + minAngle);

        // The angle is maxAngle * (v / maxSpeed + minAngle), so minAngle acts as a fraction of
        // maxAngle: at 5 kt, half of maxSpeed, the needle sits at 60 degrees. The other two Euler
        // components are written as zero.
        if (Mathf.Abs(angle) > maxAngle)
        {
            angle = Mathf.Sign(angle) * maxAngle;
        }

        if (isReverse)
        {
            angle = -angle;
        }

        switch (RotateAxis)
        {
            case "X":
                indicator.localEulerAngles = new Vector3(angle, 0, 0);

                break;

            case "Y":
                indicator.localEulerAngles = new Vector3(0, angle, 0);

                break;

            case "Z":
                indicator.localEulerAngles = new Vector3(0, 0, angle);

                break;
        }
    }
}
