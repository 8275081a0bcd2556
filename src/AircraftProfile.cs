/*
 * Holds an aircraft's prefab name, descriptive texts, unlock route and default lock state, which
 * AircraftSelectManager reads when showing it.
 */
using UnityEngine;

public class AircraftProfile : MonoBehaviour
{
	public Availability availability;
	public enum Availability
	{
		FullVersionOnly,
		FaceBookLike,
		PutRating,
		Free
	}
	public string prefab_Name = "heli_H-19_player";
	public string title = "blah";
	public string history = "blah";
	public string armament = "blank";
	public string performance = "blank";
	public bool locked = true;

	void Start ()
	{
	}

	void Update ()
	{
	}
}
