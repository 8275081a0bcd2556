using UnityEngine;

/// <summary>
/// Wind from one direction at a speed between vWindMin and vWindMax, sent once a second to the
/// player aircraft through SetWind. Calm sends no wind.
/// </summary>
public class SimWind : MonoBehaviour {

	public enum WindDirection
	{
		Calm,
		North,
		NorthEast,
		East,
		SouthEast,
		South,
		SouthWest,
		West,
		NorthWest
	}
	public WindDirection windDir = WindDirection.Calm;
	public float vWindMax = 5f;
	public float vWindMin = 0f;

	void Start () {
		InvokeRepeating("UpdateWind", 0f, 1f);
	}

	void UpdateWind () {
		GameObject player = GameObject.FindGameObjectWithTag(Utils.tagPlayer);
		if (player == null) {
			return;
		}
		Vector3 wind = Vector3.zero;
		if (windDir != WindDirection.Calm) {
			// The wind blows from its named direction, North being +z, in steps of 45 degrees.
			Quaternion from = Quaternion.Euler(0, 45f * ((int)windDir - 1), 0);
			wind = from * Vector3.back * Random.Range(vWindMin, vWindMax);
		}
		player.BroadcastMessage("SetWind", wind, SendMessageOptions.DontRequireReceiver);
	}
}
