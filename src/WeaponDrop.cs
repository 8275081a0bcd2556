using UnityEngine;

/// <summary>
/// Drops loads in turn through Fire, at most one per dropRate physics steps while count lasts, and
/// reports the description with the remaining count to its parents.
/// </summary>
public class WeaponDrop : MonoBehaviour 
{
	public GameObject[] loads;
	
	public string weaponDesc="Mk7 Napalms";
	
	public int fullLoad=4;
	public int count=4;

	int rateCounter=0;
	public float dropRate=500;

	int nextLoad=0;

	// Use this for initialization
	void Start ()
	{
		count = fullLoad;
	}
	
	void FixedUpdate ()
	{
		if(rateCounter<dropRate) rateCounter++;
	}

	void Trigger()
	{
		if(rateCounter<dropRate) return;

		// The cooldown restarts even when no load is left, so an empty trigger still delays the
		// next drop after ReLoad.
		rateCounter=0;
		
		if(count<=0) return;
		
		loads[nextLoad].BroadcastMessage("Fire");
		
		nextLoad++;
		
		count--;
		
		// With four loads, drops go 0, 1, 2, 3, then 0 again after ReLoad.
		if(nextLoad>=loads.Length) nextLoad=0;
		
		ReplyWithDesc();
	}
	
	void ReplyWithDesc()
	{
		SendMessageUpwards("UpdateDesc",weaponDesc + " x " + count);
	}
	
	void ReLoad()
	{
		count = fullLoad;
		ReplyWithDesc();
		// A WeaponsManager above treats tapWeapon as a switch to the next weapon.
		SendMessageUpwards("TouchTap","tapWeapon");
		
	}
}
