using System;
using UnityEngine;

public class AIGunner : MonoBehaviour
{
	/// <summary>
	/// Private and set to 0, so lead compensation is off even when platformRig is set.
	/// </summary>
	float platform_v_compensate_factor=0; // usually will be between 0 -> 5.0f; this depends willful on each mission/level setup. Eg. if u put a gunner on a ship then u need to use a high value (5.0f), while for ground vehicle can just use lower than it;

	/// <summary>
	/// When set, the gunner stays on layer 0 while it has no target and goes back to its own layer
	/// once it gets one.
	/// </summary>
	public bool not_expose_until_fire = false;

	public Rigidbody platformRig; // a rig to determine the lead compensation;

	public Transform tGun;

	public bool pointGunAtTarget = true;

	// Max range at which to acquire targets
	public float range = 1000;

	// Max offset between target position and current weapon facing
	public float max_target_offset_angle = 10;

	// gun turn angle limit;
	public float max_yaw_angle = 360f;
	/// <summary>
	/// Values may be negative; for example -90 means the range 270 to 360 in Unity's 0..360 euler
	/// space.
	/// </summary>
	public float min_yaw_angle = -360f;
	// neg angle = from 355f to 270f;

	public float max_pitch_angle = 360f;
	public float min_pitch_angle = -360f;

	// NOTE: gun turret always slowly turn toward the target without firing
	//		 gun turret will fire immediately in two cases
	//		 1. if target reachs inside gun direction, and in addition, some more angle tolerance: refer to: max_target_offset_angle
	//		 2. if target reachs inside gun turn limit
	// So, there is two value that are very crucial to control the behaviour of a gun turret

	// What layers targets are on
	public LayerMask targetLayer;

	// The current acquired target
	public Transform myTarget;

	// How often (in seconds) to check for nearby targets
	private const float timeScanTarget = 3.0f;

	private float rateCounter;
	/// <summary>
	/// Counted in FixedUpdate steps, not milliseconds; Random.Range(int,int) never returns
	/// maxfireRate.
	/// </summary>
	public int minfireRate=50, maxfireRate=100; // a random range, used to randomly select one a new fireRate;
	public int fireRate;
	// How rapidly to "shoot" (in milliseconds between individual shots)

	private Transform t;
	int myLayer;

	// On enable, start timer for looking for new targets and store transform reference
	void Start()
	{
		// Target search runs every 3 seconds, not every frame, so a target can take up to 3
		// seconds to be picked or dropped.
		InvokeRepeating( "SlowUpdate", timeScanTarget, timeScanTarget );
		t = transform;
		myLayer = gameObject.layer;
	}

	// Search for all objects within range that are "Targettable", and focus on the closest one
	void SlowUpdate()
	{
        Collider[] cols = Physics.OverlapSphere(t.position, range, targetLayer.value);

        if (cols.Length == 0)
		{
			myTarget = null;
			return;
		}
		
        // Starting at range means a collider counts only if it is strictly closer than range; if
        // none are, index 0 is used.
        float dist = range;
        int id = 0;
        for (int i = 0; i < cols.Length; i++)
        {
            float temp = Vector3.Distance(cols[i].transform.position, t.position);
            if (temp < dist)
            {
                id = i;
                dist = temp;
            }
        }
        
        myTarget = cols[id].transform;
    }

	void LateUpdate()
	{
		// Smoothly turn toward target
		if (myTarget != null && pointGunAtTarget)
		{
			Vector3 shotDestination;

			if( platformRig){
				shotDestination = myTarget.position - platformRig.velocity * platform_v_compensate_factor;
				// The height is kept at the target's own, so only the horizontal aim is offset.
				shotDestination.y = myTarget.position.y; // restore the origin
			}else{
				shotDestination = myTarget.position;
			}

			Quaternion targetRotation = Quaternion.LookRotation(shotDestination - tGun.position, Vector3.up);
			// Time.deltaTime * 40 is used as the slerp fraction; at 60 fps that is about 0.67 per
			// frame, so the gun turns nearly at once.
			tGun.rotation = Quaternion.Slerp( tGun.rotation , targetRotation , Time.deltaTime * 40);

			// pitch constaint
			if( tGun.localEulerAngles.x > max_pitch_angle ){
				// The clamp applies only to angles that fall between max and 360+min, which is the
				// disallowed band in 0..360 euler space.
				if( tGun.localEulerAngles.x < ( 360f + min_pitch_angle ) ){
					if (tGun.localEulerAngles.x <  180f){
						tGun.localEulerAngles = new Vector3(max_pitch_angle, tGun.localEulerAngles.y, tGun.localEulerAngles.z); }
						else {
						tGun.localEulerAngles = new Vector3(360f + min_pitch_angle, tGun.localEulerAngles.y, tGun.localEulerAngles.z); }
					}
			}
			// yaw constraint
			if( tGun.localEulerAngles.y > max_yaw_angle ){
				if( tGun.localEulerAngles.y < ( 360f + min_yaw_angle ) ){
					if (tGun.localEulerAngles.y <  180f){
						tGun.localEulerAngles = new Vector3(tGun.localEulerAngles.x, max_yaw_angle,tGun.localEulerAngles.z); }
						else {
						tGun.localEulerAngles = new Vector3(tGun.localEulerAngles.x, 360f + min_yaw_angle, tGun.localEulerAngles.z); }
					}
			}

			// ====================
			// Firing Control Logic
			// ====================
			// Determine angle between target and current gun direction
			// If target is within a certain angle offset, fire!

			// gunDir
			Vector3 gunDirection = tGun.TransformDirection(Vector3.forward);

			// target
			Vector3 dTarget = myTarget.position - tGun.position;

			// actual fire
			if (Vector3.Angle( gunDirection , dTarget) < max_target_offset_angle){
				// The gun fires as soon as the angle is below max_target_offset_angle, and FireNow
				// then limits the rate.
				FireNow();
			}
		}
	}
	
	void FireNow()
    {
        // A new random interval is picked on each call, even when the shot is not fired.
        fireRate = UnityEngine.Random.Range(minfireRate, maxfireRate); // update the firing rate;

        if (rateCounter < fireRate)
			return;
		
		// The counter resets only when a shot goes off; FixedUpdate then counts it up toward
		// fireRate.
		rateCounter = 0;
		
		if (myTarget != null){
            tGun.BroadcastMessage("FireWithTarget", myTarget);
        }       
	}

	void FixedUpdate()
	{
		if (not_expose_until_fire == true){
			if(myTarget){
				gameObject.layer = myLayer;
			}else{
				gameObject.layer = (int)GameLayers.DefauleLayer;
			}
		}
		if (rateCounter < fireRate)
			rateCounter ++;
	} // FixedUpdate();


    bool CanSeeTarget()
    {
        RaycastHit raycastHit;
        if (Physics.Raycast(new Ray(tGun.position, tGun.forward), out raycastHit))
        {
            if (raycastHit.transform == myTarget){
                return true;
            }else{ 
                return false; 
            }
            
        }
        else
        {
            return false;
        }
    }

}// AIGunner
