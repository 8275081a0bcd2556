/*
 * Launches rockets on a reload cooldown counted in physics steps. FireWithTarget stores an
 * optional target, then broadcasts Fire, which runs as a coroutine on this object and its
 * children. Aim-spot tags are swapped for their parent object. Fire spawns the rocket at this
 * transform and ignores collisions with the listed colliders. It sets the rocket's side, pushes it
 * forward, gives it the aircraft's ground speed, hands over the stored target once and shows the
 * muzzle flash for a tenth of a second.
 */
using UnityEngine;
using System.Collections;

public class SimRocketLauncher : MonoBehaviour 
{
	public GameObject ownerGO;

	public GameObject goRocket;
	public SimAircraft simAircraft;
	public GameObject muzzleFlash;
	public Collider[] collidersToIgnore;

	private Transform t;
	/// <summary>
	/// Counts FixedUpdate steps since the last rearm; with reLoadTime 100 the launcher is ready
	/// again after 101 steps.
	/// </summary>
	private float reLoadCounter = 0;
	private Transform myTarget;

	public float mySide = 1.0f;
	public float reLoadTime = 100;
	bool reLoaded=true;
	float launchForce=75000;
	
	// Use this for initialization
	void Start () {
		t=transform;

		if(muzzleFlash)
		{
			muzzleFlash.SetActive(false);
		}
	}
	
	void FixedUpdate () 
	{
		reLoadCounter ++;
		if (reLoadCounter > reLoadTime)
		{
			reLoaded=true;
			reLoadCounter=0;
		}
	}

	public void FireWithTarget(Transform target)
	{
		if(target != null)
		{
			if(target.tag == "aimSpotUSA" || target.tag == "aimSpotNVA")
			{
				myTarget = target.parent;
			}
			else
			{
				myTarget = target;
			}
		}
		BroadcastMessage("Fire");
	}

	IEnumerator Fire ()
	{
		if (reLoaded)
		{
			reLoaded = false;

			if(audio)
			{
				audio.Play();
			}

			if(muzzleFlash)
			{
				muzzleFlash.SetActive(true);
			}
	
			GameObject rocket = (GameObject)Instantiate(goRocket,t.position,t.rotation);

			foreach (Collider ignoredCollider in collidersToIgnore)
			{
				Physics.IgnoreCollision(rocket.collider,ignoredCollider);// avoid collision with aircraft
			}

			rocket.BroadcastMessage("SetSide",mySide,SendMessageOptions.DontRequireReceiver);

			rocket.rigidbody.AddRelativeForce(Vector3.forward * launchForce);
			rocket.BroadcastMessage("Fire",SendMessageOptions.DontRequireReceiver);

			if(simAircraft)
			{
				// AddRelativeForce above takes effect in the next physics step, so setting
				// velocity here does not cancel the launch push; it adds on top of the aircraft's
				// speed.
				rocket.rigidbody.velocity = simAircraft.vFuseGndSpeed;
			}

			if(myTarget != null)
			{
				rocket.BroadcastMessage("SetTarget",myTarget);
				// Cleared so that a later shot without a target does not reuse this one.
				myTarget = null;
			}
			yield return new WaitForSeconds(0.1f);
			if(muzzleFlash)
			{
				muzzleFlash.SetActive(false);
			}
		}  
	}
}
