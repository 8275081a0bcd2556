/*
 * Copies the aircraft's bank and pitch angles onto two pivot transforms 20 times a second. Each
 * angle is negated unless its reverse flag is set. It is then written into one local Euler
 * component of its pivot, chosen by pitchAxis or bankAxis, while the other two components are read
 * back from the pivot's own current rotation. No earlier state is kept, so each tick fully
 * replaces the chosen component.
 */
using UnityEngine;

/*
 * Calculates AHI bank and pitch angles
 * relative to heading
 */

public class AHI_Improved : MonoBehaviour {

    public SimAircraft aircraft;

    public float bankAngle;
    public float pitchAngle;

    public bool isPitchReverse;
    public bool isBankReverse;

    public Transform tPitchPivot;
    public Transform tBankPivot;

    public string pitchAxis = "X";
    public string bankAxis = "Y";

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, 0.05f);
    }

    void SlowUpdate()
    {
        // Set isBankReverse to pass the aircraft value through unchanged; left clear, a 15 degree
        // bank is shown as -15.
        if (isBankReverse)
        {
            bankAngle = aircraft.bankAngle;
        }
        else
        {
            bankAngle = -aircraft.bankAngle;
        }

        if (isPitchReverse)
        {
            pitchAngle = aircraft.pitchAngle;
        }
        else
        {
            pitchAngle = -aircraft.pitchAngle;
        }

        // The axis strings are compared exactly: only "X", "Y" or "Z" match, and any other value,
        // such as lowercase "x", leaves the pivot untouched.
        switch (pitchAxis)
        {
            case "X":
                tPitchPivot.localEulerAngles = new Vector3(pitchAngle,
                                            tPitchPivot.localEulerAngles.y,
                                            tPitchPivot.localEulerAngles.z);

                break;

            case "Y":
                tPitchPivot.localEulerAngles = new Vector3(tPitchPivot.localEulerAngles.x,
                                            pitchAngle,
                                            tPitchPivot.localEulerAngles.z);
                break;

            case "Z":
                tPitchPivot.localEulerAngles = new Vector3(tPitchPivot.localEulerAngles.x,
                                            tPitchPivot.localEulerAngles.y,
                                            pitchAngle);
                break;
        }

        switch (bankAxis)
        {
            case "X":
                tBankPivot.localEulerAngles = new Vector3(bankAngle,
                                            tBankPivot.localEulerAngles.y,
                                            tBankPivot.localEulerAngles.z);

                break;

            case "Y":
                tBankPivot.localEulerAngles = new Vector3(tBankPivot.localEulerAngles.x,
                                            bankAngle,
                                            tBankPivot.localEulerAngles.z);
                break;

            case "Z":
                tBankPivot.localEulerAngles = new Vector3(tBankPivot.localEulerAngles.x,
                                            tBankPivot.localEulerAngles.y,
                                            bankAngle);
                break;
        }
    }
}
