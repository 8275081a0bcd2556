/*
 * Each frame, turns the aircraft's forward airspeed into an index on a 10 km/h-per-slot scale and
 * writes lift and drag coefficient offsets, interpolated from two arrays, into the aircraft, where
 * every SimAirfoil adds them to its coefficients.
 */
using UnityEngine;
public class PolarCurveModifier : MonoBehaviour {
    public SimAircraft aircraft;
    private float airSpeed;
    public float[] cl_offsets;
    public float[] cd_offsets;
    private void Update () {
        // m/s times 3.6 gives km/h, and dividing by 10 makes each slot cover 10 km/h. For example,
        // 25 m/s gives 9.0.
        airSpeed = aircraft.fwdAirspeed * 3.6f / 10;
        aircraft.airfoils_cl_offset = getClOffset(airSpeed);
        aircraft.airfoils_cd_offset = getCdOffset(airSpeed);
    }
    private float lookUp(int index, float[] data){
        // Indices past the end give 0, so speeds beyond the table get no offset. An empty array
        // also returns here.
        if(index >= data.Length)
            return 0;
        if(index < 0)
            index = 0;
        if(data.Length == 0)
            return 0;
        return data[index];
    }
    private float getPoint(float speed, float[] data) {
        // Interpolates between slots ceil(speed)-1 and ceil(speed). For 9.4, X0=8 and X1=9, giving
        // Y0 + 0.4·(Y1−Y0).
        float X0 = Mathf.CeilToInt(speed) - 1;
        float X1 = Mathf.CeilToInt(speed);
        float Y0 = lookUp((int) X0, data);
        float Y1 = lookUp((int) X1, data);
        float m = Y1 - Y0;
        float C = Y0 - m * X0;
        return (m * speed + C);
    }
    private float getClOffset(float speed){
        return getPoint(speed, cl_offsets);
    }
    private float getCdOffset(float speed) {
        return getPoint(speed, cd_offsets);
    }
}
