/*
 * Turns a compass card to the aircraft's world yaw every updatePeriod seconds. Yaw minus offset,
 * negated when isReverse is set, is written into one local Euler component of the indicator picked
 * by RotateAxis. The other two components come from the indicator's rotation at Start.
 */
using UnityEngine;

public class Compass : MonoBehaviour {

    public Transform tAircraft;
    public Transform tIndicator;
    public bool isReverse;

    public float heading;
    public float offset;

    private Vector3 orgAngles;

    public string RotateAxis = "Y";
    public float updatePeriod = 0.1f;
    
	void Start ()
    {
        InvokeRepeating("SlowUpdate", 0, updatePeriod);
        orgAngles = tIndicator.localEulerAngles;
	}
	
	void SlowUpdate ()
    {
        // Unity reports yaw from 0 to 360, so with offset 0 a heading of 90 turns the card 90, or
        // -90 when reversed; an unknown RotateAxis leaves the card still.
        heading = tAircraft.rotation.eulerAngles.y - offset;

        if (isReverse)
        {
            heading = -heading;
        }

        if (tIndicator)
        {
            switch (RotateAxis)
            {
                case "X":
                    tIndicator.transform.localEulerAngles = new Vector3(heading,
                                                orgAngles.y,
                                                orgAngles.z);

                    break;

                case "Y":
                    tIndicator.transform.localEulerAngles = new Vector3(orgAngles.x,
                                                heading,
                                                orgAngles.z);
                    break;

                case "Z":
                    tIndicator.transform.localEulerAngles = new Vector3(orgAngles.x,
                                                orgAngles.y,
                                                heading);
                    break;
            }
        }
	}
}
