/*
 * Drives a turn coordinator's slip ball and turn needle every updatePeriod seconds. The ball angle
 * is the aircraft's sideways local velocity scaled by ballSense. The needle angle is the heading
 * change since the previous tick, scaled by turnSense and eased. Both are clamped, optionally
 * negated and written into the Euler component chosen by RotateAxis, and each transform keeps its
 * other two components from its current rotation; either part is skipped when its transform is
 * missing.
 */
using UnityEngine;

public class TurnCoordinator : MonoBehaviour
{

    public SimAircraft aircraft;

    public Transform tball;
    public float maxBallAngle = 20f;
    public float ballSense = 100f;
    public float ballOffset;
    public bool isBallReverse = true;

    public Transform tTurnIndicator;
    public float maxTurnAngle = 60f;
    public float turnSense = 10f;
    public float turnOffset;
    public bool isTurnReverse = true;

    public string RotateAxis = "Z";
    public float updatePeriod = 0.1f;

    private Transform t;
    private float prevHdg;

    private float vSide;

    private float angle;
    private float ballAngle;

    private float heading;

    void Start()
    {
        t = aircraft.gameObject.transform;
        InvokeRepeating("SlowUpdate", 0, updatePeriod);
    }

    void SlowUpdate()
    {
        //- Ball -//
        vSide = aircraft.vFuseGndSpeedLocal.x;

        if (tball)
        {
            // Example with ballSense 100: 0.1 m/s sideways gives 10 degrees, and 0.3 m/s gives 30,
            // clamped to 20.
            ballAngle = vSide * ballSense + ballOffset;
            if (ballAngle < -maxBallAngle)
            {
                ballAngle = -maxBallAngle;
            }
            if (ballAngle > maxBallAngle)
            {
                ballAngle = maxBallAngle;
            }
            if (isBallReverse)
            {
                ballAngle = -ballAngle;
            }

            switch (RotateAxis)
            {
                case "X":
                    if (tball)
                    {
                        tball.localEulerAngles = new Vector3(ballAngle, tball.localEulerAngles.y, tball.localEulerAngles.z);
                    }
                    break;

                case "Y":
                    if (tball)
                    {
                        tball.localEulerAngles = new Vector3(tball.localEulerAngles.x, ballAngle, tball.localEulerAngles.z);
                    }
                    break;

                case "Z":
                    if (tball)
                    {
                        tball.localEulerAngles = new Vector3(tball.localEulerAngles.x, tball.localEulerAngles.y, ballAngle);
                    }
                    break;
            }
        }

        //- Turn rate -//
        if (tTurnIndicator)
        {
            // The change is per tick, not per second: turning 3 degrees a second with a 0.1 s
            // period gives 0.3, and times turnSense 10 that is a 3 degree target. Mathf.DeltaAngle
            // takes the short way round, so 359 to 1 counts as +2. The easing factor updatePeriod
            // * 10 is 1 at the default period, so the needle then jumps straight to the target,
            // and shorter periods smooth it.
            heading = t.rotation.eulerAngles.y;
            // Eased over the update period; the stored angle is the shown one, so a reversed
            // needle is turned back before easing.
            angle = Mathf.Lerp(isTurnReverse ? -angle : angle, (Mathf.DeltaAngle(prevHdg, heading) * turnSense) + turnOffset, updatePeriod * 10f);

            if (angle > maxTurnAngle)
            {
                angle = maxTurnAngle;
            }
            if (angle < -maxTurnAngle)
            {
                angle = -maxTurnAngle;
            }
            if (isTurnReverse)
            {
                angle = -angle;
            }

            switch (RotateAxis)
            {
                case "X":
                    if (tTurnIndicator)
                    {
                        tTurnIndicator.localEulerAngles = new Vector3(angle, tTurnIndicator.localEulerAngles.y, tTurnIndicator.localEulerAngles.z);
                    }
                    break;

                case "Y":
                    if (tTurnIndicator)
                    {
                        tTurnIndicator.localEulerAngles = new Vector3(tTurnIndicator.localEulerAngles.x, angle, tTurnIndicator.localEulerAngles.z);
                    }
                    break;

                case "Z":
                    if (tTurnIndicator)
                    {
                        tTurnIndicator.localEulerAngles = new Vector3(tTurnIndicator.localEulerAngles.x, tTurnIndicator.localEulerAngles.y, angle);
                    }
                    break;
            }

            // Stored for the next tick's heading change; it starts at 0.
            prevHdg = heading;
        }
    }
}
