using UnityEngine;

public class StateSyncNET : MonoBehaviour 
{
	private const int LANDING_GEAR=1;
	/// <summary>
	/// Bit 0 holds the landing gear, set means gear up.
	/// </summary>
	public int state; // multi-use bits flags

	public bool isObserver; // attachment for local client going to see remote player

	public GameObject observerLandingGear;

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("SlowUpdate",0,3);
	}

	void LandingGearUp(bool isUp)
	{
		if(isUp)
		{
			state=state | LANDING_GEAR;
		}
		else
		{
			// Clears bit 0 but also every bit above bit 7.
			state = state & 254;
		}
	}

	/// <summary>
	/// Runs every 3 s, so the observer's gear view can lag the state by up to that long.
	/// </summary>
	void SlowUpdate()
	{
		if(isObserver)
		{
			if((state&LANDING_GEAR)==0)
			{
				if(observerLandingGear) 
				observerLandingGear.SetActive(true);
			}
			else
			{
				if(observerLandingGear) 
				observerLandingGear.SetActive(false);
			}
		}
	}

}
