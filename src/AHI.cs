/*
 * Drives an attitude-indicator ball 20 times a second from this object's orientation. A detached
 * gyro is turned to the aircraft's heading but kept level, and the signed angle between the
 * aircraft's up and the gyro's up becomes pitch. The gyro's world rotation is then copied to a
 * second gyro, and that gyro's local rotation, with roll mirrored, goes to the ball.
 */
using UnityEngine;

/*
 * Calculates AHI bank and pitch angles
 * relative to heading
 */

public class AHI : MonoBehaviour {

    public GameObject ball;
    public GameObject gyro;
    public GameObject gyro2;

    public float bank;
    public float pitch;

    private Transform t_b;
    private Transform t_g;
    private Transform t_g2;
    private Transform t;

    private float dot;

    void Start()
    {

        t_b = ball.transform;
        t_g = gyro.transform;
        t_g2 = gyro2.transform;
        t = this.transform;

        // Unparented so the gyro no longer inherits this object's pitch and roll.
        t_g.parent = null;

        InvokeRepeating("SlowUpdate", 0, 0.05f);
    }

    void SlowUpdate()
    {
        t_g.forward = new Vector3(t.forward.x, 0, t.forward.z);
        pitch = ContAngle(t.up, t_g.up, t.right);

        t_g2.eulerAngles = t_g.eulerAngles;

        t_b.localEulerAngles = new Vector3(t_g2.localEulerAngles.x, t_g2.localEulerAngles.y, -t_g2.localEulerAngles.z);
    }

    private float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
    {
        float angle = Vector3.Angle(fwd, targetDir);
        // Vector3.Angle is unsigned (0 to 180); AngleDir supplies the sign, and a zero result
        // counts as positive.
        if (AngleDir(fwd, targetDir, upDir) == -1)
        {
            return -angle;
        }
        else
        {
            return angle;
        }
    }

    // Calculates AngleDirection
    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0) { return 1.0f; }
        else if (dir < 0.0) { return -1.0f; }
        else { return 0.0f; }
    }
}
