/*
 * Adds one second per tick and shows the count as minutes and seconds on a text mesh, wrapping to
 * zero after maximumTimeInSecond.
 */
using UnityEngine;

public class Chronometer : MonoBehaviour {

    public TextMesh textLCD;

    int min;
    int sec;

    int time;
    public int maximumTimeInSecond = 14400; // 4 hours
    public float updatePeriod = 1f;

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, updatePeriod);
    }

    void SlowUpdate()
    {
        min = time / 60;
        sec = time - (min * 60);
        // Minutes are not wrapped at 60: 14,400 shows as 240:00.
        textLCD.text = string.Format("{0:00}:{1:00}", min, sec);

        time++;
        if (time > maximumTimeInSecond)
        {
            time = 0;
        }
    }
}
