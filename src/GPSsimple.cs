/*
 * Fills four GPS readouts every half second: ground track, plus the current turn point's name, its
 * distance in nautical miles and its bearing relative to this object's facing. Track comes from
 * the rigidbody's horizontal velocity. Bearing comes from a child helper that is pointed at the
 * turn point and compared with this object's forward. curTPIndex must stay within turnPoints, and
 * entry 0 is replaced at Start by the object tagged wpHome.
 */
using UnityEngine;

public class GPSsimple : MonoBehaviour
{
    public SimAircraft aircraft;

    public Transform[] turnPoints;
    public int curTPIndex;

    public TextMesh textTrack;
    public TextMesh textTP;
    public TextMesh textDist;
    public TextMesh textBrg;

    /*  
     *  Units
     *  TRK/HDG - degrees
     *  DIST - meters
     *  BRG - degrees
     */

    private float trk;
    private float dist;
    private float brg;

    public float updatePeriod = 0.5f;

    private Transform t;
    private Transform brgLooker;

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, updatePeriod);
        t = transform;

        // a Dummy object to calculate BRG.
        brgLooker = new GameObject().transform;
        // Parented at zero offset and rotation, so the helper shares this object's position and
        // starts facing the same way.
        brgLooker.parent = t;
        brgLooker.localPosition = Vector3.zero;
        brgLooker.localEulerAngles = Vector3.zero;

        if (turnPoints.Length > 0)
        {
            turnPoints[0] = GameObject.FindGameObjectWithTag("wpHome").transform;
        }
    }

    void SlowUpdate()
    {
        // skip if rigidbody is not found
        if (aircraft.myRigid == null)
            return;

        // Calculate track direction and angle from the horizontal velocity.
        Vector3 v = aircraft.myRigid.velocity;
        // Signed angle from world +Z to the velocity about world up, positive clockwise seen from
        // above: moving along +X gives 90, and along -X gives -90, which the wrap below turns into
        // 270.
        trk = Mathf.RoundToInt(ContAngle(Vector3.forward, new Vector3(v.x, 0, v.z), Vector3.up));
        if (trk < 0)
        {
            trk = trk + 360f;
        }
        if (trk == -1)
        {
            textTrack.text = "___";
        }
        else
        {
            textTrack.text = string.Format("{0:000}", trk);
        }

        // Turning Points
        if (turnPoints.Length > 0)
        {
            // name
            textTP.text = turnPoints[curTPIndex].name;

            // distance from TP
            dist = Vector3.Distance(aircraft.transform.position, turnPoints[curTPIndex].position);

            // in NM
            textDist.text = string.Format("{0: 0.0}", System.Math.Round(dist * 0.0005399570218287408, 1));

            // BRG
            brgLooker.LookAt(turnPoints[curTPIndex]);
            // Zeroing local x removes the tilt toward the turn point, so its height does not
            // change the bearing.
            brgLooker.localEulerAngles = new Vector3(0, brgLooker.localEulerAngles.y, brgLooker.localEulerAngles.z);
            // Negated so a turn point to the right reads positive: one straight off the right side
            // gives -90 from ContAngle and 090 on the display.
            brg = -Mathf.RoundToInt(ContAngle(brgLooker.forward, t.forward, t.up));

            if (brg < 0)
            {
                brg = brg + 360f;
            }
            textBrg.text = string.Format("{0:000}", brg);
        }
        else
        {
            textTP.text = "__________";
            textDist.text = "____";
            textBrg.text = "___";
        }
    }

    // AngleDifference
    private float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
    {
        float angle = Vector3.Angle(fwd, targetDir);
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
