using UnityEngine;

/// <summary>
/// Points the fire and weapon-select touch buttons at this object and routes their events. tapFire
/// broadcasts fireMessage to the current weapon, and tapWeapon cycles to the next weapon. Weapons
/// answer with UpdateDesc, shown on the weapon text display. All controls are hidden when there are
/// no weapons, and the select button is hidden when there is only one.
/// </summary>
public class WeaponsManager : MonoBehaviour 
{
	public GameObject[] Weapons;

	public string fireMessage="Trigger";

	public int currentWeaponIndex=0;

	TextMesh uiDisplayWeapon;

	void Start () 
	{
		uiDisplayWeapon = GameObject.FindGameObjectWithTag("uiDisplayWeapon").GetComponent<TextMesh>();

		GameObject[] btnFires = GameObject.FindGameObjectsWithTag("uiControlFire");
		
		foreach(GameObject go in btnFires)
		{
			TouchReceiver tr = go.GetComponent<TouchReceiver>();
			tr.touchEventTarget = gameObject;// set event target
		}

		TouchReceiver btnWeapon = GameObject.FindGameObjectWithTag("uiControlWeapon").GetComponent<TouchReceiver>();
		btnWeapon.touchEventTarget = gameObject;// set event target

		if(Weapons.Length>0) Weapons[currentWeaponIndex].BroadcastMessage("ReplyWithDesc");

		if(Weapons.Length==0)
		{
			foreach(GameObject go in btnFires)
			{
				go.SetActive(false);
			}
			
			uiDisplayWeapon.gameObject.SetActive(false);
			btnWeapon.gameObject.SetActive(false);
		}
		else if(Weapons.Length==1)
		{
			btnWeapon.gameObject.SetActive(false);
		}
	}

	void TouchTap(string source)
	{
		// Tap and hold both go through TouchDown, so a tap on fire fires once.
		TouchDown(source);
		
		if(source == "tapWeapon")
		{
			SetWeapon(currentWeaponIndex+1);
		}
	}
	
	void UpdateDesc(string desc)
	{
		uiDisplayWeapon.text=desc;
	}

	public AIGunner[] AIGunnersToDisable;

	public void SetWeapon(int weaponIndex)
	{
		currentWeaponIndex = weaponIndex;
		
		if(currentWeaponIndex >= Weapons.Length)
		{
			// Wraps around: with three weapons, index 3 returns to 0.
			currentWeaponIndex = 0;
		}
		
		Weapons[currentWeaponIndex].BroadcastMessage("ReplyWithDesc");

		// Disable AIGunner at same time
		if(AIGunnersToDisable.Length>0)
		{
			foreach(AIGunner gunner in AIGunnersToDisable)
			{
				if(gunner) gunner.enabled = true;
			}


			if(AIGunnersToDisable[currentWeaponIndex]!= null)
			{
				AIGunnersToDisable[currentWeaponIndex].enabled = false;
				AIGunnersToDisable[currentWeaponIndex].tGun.localEulerAngles=Vector3.zero;
			}
		}
	}
	
	void TouchDown(string source)
	{
		if(source == "tapFire")
		{
			Weapons[currentWeaponIndex].BroadcastMessage(fireMessage);
		}
	}

}
