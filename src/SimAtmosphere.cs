/*
 * Each physics step, derives temperature, pressure and air density from the aircraft's altitude
 * with the standard-atmosphere lapse model. At altitude 0 this gives 288.15 K, 101325 Pa and
 * density about 1.224.
 */
using UnityEngine;

public class SimAtmosphere : MonoBehaviour {
    public SimAircraft aircraft;
    float altitude;
    public float temperature;
    public float pressure;
    public float density;
    void FixedUpdate () {
        altitude = aircraft.altitude;
        temperature = 288.15f - 0.0065f * altitude;
        float relative_altitude = 1 - 0.0065f * altitude / 288.15f;
        pressure = 101325f * Mathf.Pow(relative_altitude, 5.25f);
        density = 0.00348f * pressure / temperature;
    }
}
