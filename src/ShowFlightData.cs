/*
 * Draws altitude, airspeed and heading as red labels on each GUI pass. The readings come from the
 * linked aircraft's forward airspeed and this object's transform. The sea-level reference is found
 * by tag lazily, and nothing is drawn until it exists.
 */
using UnityEngine;

public class ShowFlightData : MonoBehaviour
{
    public SimAircraft aircraft;
    public Transform seaLevel;

    void OnGUI()
    {        
        if (seaLevel == null)
        {
            GameObject goSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel");
            if (goSeaLevel)
            {
                seaLevel = goSeaLevel.transform;
            }
        }
        else
        {

            float fwdAirspeed = aircraft.fwdAirspeed;
            float kmph = fwdAirspeed * 3.6f;

            float altitude = transform.position.y - seaLevel.position.y;

            GUI.color = Color.red;

            // Metres above the sea-level object times 3.28084 gives feet.
            float iAlt = Mathf.Round(altitude * 3.28084f);
            GUI.Label(new Rect(0, 50, 200, 100), iAlt + " ft");

            // Converts m/s to km/h, then to statute miles, then to nautical miles: 100 m/s gives
            // 360, then 223.7, then 194 kts.
            float iSpeed = Mathf.Round(kmph * 0.6213712f * 0.86897624f);
            GUI.Label(new Rect(0, 200, 200, 100), iSpeed + " kts");

            GUI.Label(new Rect(0, 250, 200, 100), Mathf.Round(transform.eulerAngles.y) + " degree");

        }
    }
}
