/*
 * Fires a group of weapons with a cooldown counted in physics steps and a shared ammo count, and
 * reports the remaining ammo upward as text.
 */
using UnityEngine;
using System.Collections;

public class MultipleGunShootManager : MonoBehaviour {

	public string weaponDesc;
	public float delayTime = 0.5f;
	public int repeat = 1;
	public int fullLoad = 19;
	public int count = 19;
	public float fireRate = 50;
	public GameObject[] Weapons;
	public bool alternateWeapon;
	private int rateCounter;
	private float fireRateSlowFactor;
	private int weaponIndex = 0;
	
	private void Start () {
		// PlayerPrefs.GetFloat returns 0 for a missing key, which makes fireRate 0, so every
		// Trigger fires.
		fireRateSlowFactor = PlayerPrefs.GetFloat(Utils.keyFireRateSlowFactor);
		fireRate = fireRate * fireRateSlowFactor;
		count = fullLoad;
	}
	
	private IEnumerator Trigger () {
		// fireRate is a number of FixedUpdate steps; at 50 steps and 0.02 s per step, one shot can
		// happen each second.
		if(rateCounter >= fireRate){
			rateCounter = 0;
			
			if(count > 0 && audio){
				audio.Play();
			}
			
			// Alternating fires one weapon per trigger and cycles weaponIndex even when ammo is
			// out. The other mode fires every weapon, repeat times, with delayTime between shots.
			if(alternateWeapon){
				if(count > 0){
					Weapons[weaponIndex].BroadcastMessage("Fire");
					count --;
				}
				weaponIndex++;
				if(weaponIndex >= Weapons.Length){
					weaponIndex = 0;
				}
				ReplyWithDesc();
			}else{
				for(int i=0; i<repeat; i++){
					foreach(GameObject wp in Weapons){
						// This break leaves only the inner loop, so the outer passes still send
						// the ammo text.
						if(count <= 0) break;
						wp.BroadcastMessage("Fire");
						count --;
						yield return new WaitForSeconds (delayTime);
					}
					ReplyWithDesc();
				}
			}
		}
	}
	
	private void ReplyWithDesc () {
		SendMessageUpwards("UpdateDesc", weaponDesc + " x " + count);
	}
	
	private void FixedUpdate () {
		if(rateCounter < fireRate){
			rateCounter ++;	
		}
	}
	
	private void ReLoad () {
		count = fullLoad;
		ReplyWithDesc();
		SendMessageUpwards("TouchTap", "tapWeapon");
	}
}
