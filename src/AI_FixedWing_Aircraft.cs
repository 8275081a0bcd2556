/*
 * Flies an AI aircraft or helicopter through a CharacterController. Each physics step reads bank
 * and pitch from the transform and measures height above the sea level object and the terrain. It
 * then picks a FlightPhase and nudges pitch, bank and heading by fixed steps toward reference
 * values, moving forward at a speed eased toward targetFwdSpeed. With a target Transform it steers
 * at it through the child tLooker; without one it holds targetHDG and targetASL. Once a second
 * SlowUpdate finds a tagged target to follow and matches its rigidbody speed, and SetTarget
 * receives the AI_Waypoint broadcast.
 */
using UnityEngine;

public class AI_FixedWing_Aircraft : MonoBehaviour {
	
	public bool heliMode;
	
	public string followThis_GO_Tag = null;
	
	/// Flight Setting and Parameters
	/// 	** INPUT **
	
	public float 	targetFwdSpeed; 	//[meter/second]
	public float 	targetHDG;			//[degree]

	// Target Tracking Mode
	public float 	targetTrackingSpd; 	//[meter/second]
	public Transform tTarget;
	
	/// 	** OUTPUT **
	public float 	myFwdSpeed;			//[meter/second]
	public float 	myASL;				//[meter]
	public float 	myAGL;				//[meter]
	
	public float 	myBankAngle;		//[degree]
	public float 	myPitchAngle;		//[degree]
	
	public float 	myTargetBearing;	//[degree]
	public float 	myTargetPitch;		//[degree]

	public FlightPhase flightPhase;
	
	/// Mover and Hit Detection Setting
	public CharacterController charController;
	public bool isGrounded;
	
	public LayerMask terrainLayer;
	
	/// Renderer
	public Transform tRenderer;
	/// Heli Mode render factor
	public float heli_X_RenderFact = -0.1f;
	public float heli_Y_RenderFact;
	public float heli_Z_RenderFact;
	
	
	/// Flight Setting and Parameters
	public float minTargetDistance = 30f;
	
	/// Control
	public float targetASL = 1000;
	public float altitudeError = 100;
	
	public float fwdAccelFactor = 0.5f;
	
	public float turnRateFactor = 0.003f;
	public float pitchAngularVFactor = 0.1f;
	public float bankAngularVFactor = 0.5f;
	public float rotateSpeed = 75;
	public float minSpeed = 100;
	public float minAGL = 1000;
	
	public float maxPitchAngle = 30;
	public float maxBankAngle = 80;
	public float maxFwdSpeed = 385.8f;
	
	public float pitch_bank_error = 2;

	/// Movement
	public Vector3 moveDirection = Vector3.zero;
	public float gravity = 9.8f;
	/// <summary>
	/// Child helper turned toward the target or the wanted heading; the angles between it and the
	/// aircraft give the pitch and bearing errors.
	/// </summary>
	Transform tLooker;
	/// <summary>
	/// Cleared while airborne below rotateSpeed, which skips every rotation write so the aircraft
	/// only falls.
	/// </summary>
	bool lookAtTarget = true;
	
	
	/// Sea Level Setting
	public string seaLevelTag = "SeaLevel";
	Transform tSeaLevel;
	
	Transform t;
	
	GameObject player;
	
	/// Animation Setting
	Vector3 rotation;
	
	/// Target Tracking Mode
	Rigidbody rigTarget;
	
	public enum FlightPhase{
		Level,
		Climb,
		Dive,
		LevelManuver,
		TakeoffClimb,
		TargetTracking
	}
	
	// Use this for initialization
	void Start () {
	
		t = transform;
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.name = "tLooker";
		tLooker.localPosition = Vector3.zero;
		
		InvokeRepeating("SlowUpdate",0,1);
		
	}
	
	void SlowUpdate(){
		
		// A tag left blank (null, or empty as the inspector keeps it) follows nothing.
		if(!string.IsNullOrEmpty(followThis_GO_Tag)){
			if(tTarget == null){
				GameObject go = GameObject.FindGameObjectWithTag(followThis_GO_Tag);
				if(go != null){
					tTarget = go.transform;
					if(tTarget.rigidbody){
						rigTarget = tTarget.gameObject.rigidbody;
					}
					else if(tTarget.parent != null && tTarget.parent.rigidbody != null){
						rigTarget = tTarget.parent.gameObject.rigidbody;
					}
				}
			}
			else{
				if(rigTarget){
					// Only while a target is held; in TargetTracking with a follow tag,
					// FixedUpdate overwrites this with maxFwdSpeed or targetTrackingSpd.
					targetFwdSpeed = rigTarget.velocity.magnitude;
				}
			}
		}
		
	}
	
	void SetTarget(Transform tar){
		tTarget = tar;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
         
		/// renderer Animation
		if(heliMode && tRenderer != null){
			tRenderer.localEulerAngles = new Vector3(myFwdSpeed*heli_X_RenderFact, myFwdSpeed*heli_Y_RenderFact, myFwdSpeed*heli_Z_RenderFact);	
		}
		
		// eulerAngles run from 0 to 360, so values above 180 are shifted to signed form: 350
		// becomes -10.
		float angle = t.eulerAngles.z;
		if(angle > 180f) angle -= 360f;
		
		myBankAngle = angle;
		
		angle = t.eulerAngles.x;
		if(angle > 180f) angle -= 360f;
		
		// Positive x rotation is nose down in Unity, so the sign is flipped: an x of 10 gives a
		// pitch of -10.
		myPitchAngle = -angle;
		
		if(tSeaLevel == null){
			GameObject seaLevel = GameObject.FindGameObjectWithTag(seaLevelTag);
			if(seaLevel){
				tSeaLevel = seaLevel.transform;
			}
			// Until a sea level object is found, the step ends here and the aircraft neither
			// steers nor moves.
			return;
		}
		else{
			
			myASL = t.position.y - tSeaLevel.position.y;
			
			RaycastHit hit;
			// myAGL keeps its last value when no terrain lies within 50000 below.
			if(Physics.Raycast(t.position,Vector3.down,out hit,50000f,terrainLayer)){
				myAGL = hit.distance;
			}
			
			// Order matters: fast but below minAGL minus altitudeError (900 with defaults) forces
			// a takeoff climb even with a target, and at or below rotateSpeed the aircraft holds
			// level.
			if(myFwdSpeed > rotateSpeed && myAGL < (minAGL - altitudeError)){
				flightPhase = FlightPhase.TakeoffClimb;
			}
			else if(myFwdSpeed <= rotateSpeed){
				flightPhase = FlightPhase.Level;	
			}
			else{
				
				
				if(tTarget){
					// target Tracking flight path
					flightPhase = FlightPhase.TargetTracking;
					tLooker.LookAt(tTarget);
					myTargetPitch = -Utils.ContAngle(t.up, tLooker.up, t.right);
				}
				else{
					tLooker.eulerAngles = new Vector3(0,targetHDG,0);
					
					if(myASL < (targetASL - altitudeError)){
						flightPhase = FlightPhase.Climb;
					}
					else if(myASL > (targetASL + altitudeError)){
						flightPhase = FlightPhase.Dive;
					}
					else{
						flightPhase = FlightPhase.LevelManuver;
					}
				}
				
				
			    // Signed heading error about the aircraft's up axis, used below as the bank
			    // reference.
			    myTargetBearing = -Utils.ContAngle(t.right, tLooker.right, t.up);
				
			}
			
			// target Tracking mode (if any)
			if(flightPhase == FlightPhase.TargetTracking && !string.IsNullOrEmpty(followThis_GO_Tag)){
				float dist = Vector3.Distance(tTarget.position, t.position);
				if(dist > minTargetDistance){
					targetFwdSpeed = maxFwdSpeed;
				}
				else{
					targetFwdSpeed = targetTrackingSpd;
				}
			}
			
			// Applied after the tracking branch, so no phase leaves a target speed below minSpeed.
			if(targetFwdSpeed < minSpeed){
				targetFwdSpeed = minSpeed;
			}
			
			// Controlling the body
			rotation = t.localEulerAngles;
			
			if(flightPhase == FlightPhase.TargetTracking){
				
				// Target pitch is amplified tenfold, then clamped: 2 degrees gives 20, and 5
				// degrees gives 50, which is clamped to maxPitchAngle 30.
				float refPitch = Mathf.Max(Mathf.Min(myTargetPitch*10,maxPitchAngle),-maxPitchAngle);
				
				// Within pitch_bank_error of the reference nothing changes; outside it pitch moves
				// by pitchAngularVFactor per step, and raising x lowers the nose.
				if(myPitchAngle>refPitch+pitch_bank_error){
					rotation.x += pitchAngularVFactor;
				}

				if(myPitchAngle<refPitch-pitch_bank_error){
					rotation.x -= pitchAngularVFactor;
				}
				
			}
			else{
				switch(flightPhase){
				case FlightPhase.Level:
				case FlightPhase.LevelManuver:
					if(myPitchAngle<0){
						rotation.x -= pitchAngularVFactor;
					}

					if(myPitchAngle>0){
						rotation.x += pitchAngularVFactor;
					}
					break;
				case FlightPhase.Climb:
				case FlightPhase.TakeoffClimb:
					// don't allow go exceed max pitch angle
					if(myPitchAngle<maxPitchAngle){
						rotation.x -= pitchAngularVFactor;
					}
					break;
				case FlightPhase.Dive:
					if(myPitchAngle>-maxPitchAngle){
						rotation.x += pitchAngularVFactor;
					}
					break;
				}
			}
			
			if(lookAtTarget){
				t.localEulerAngles = rotation;
			}			

			// banking
			float refBank;
			
			// Re-read so banking builds on the pitch just written.
			rotation = t.localEulerAngles;
			
			// The bank reference is two thirds of the bearing error, clamped to maxBankAngle: a
			// bearing of 60 gives a bank of 40 degrees.
			refBank = Mathf.Max(Mathf.Min(myTargetBearing/1.5f,maxBankAngle),-maxBankAngle);
			
			
			if(myBankAngle>refBank+pitch_bank_error){
				rotation.z -= bankAngularVFactor;
			}
			if(myBankAngle<refBank-pitch_bank_error){
				rotation.z += bankAngularVFactor;
			}
			
			if(lookAtTarget){
				t.localEulerAngles = rotation;
			}
			
			// he'll need power
			myFwdSpeed = Mathf.Lerp(moveDirection.z, targetFwdSpeed, fwdAccelFactor*Time.deltaTime) ;
			
			// turn left/right according to bank angle
			if(lookAtTarget){
				// Heading changes by bank times turnRateFactor per step: a 40 degree bank with
				// 0.003 turns 0.12 degrees.
				rotation.y -= myBankAngle*turnRateFactor;
				t.localEulerAngles = rotation;
			}
			
			// Stored so the next step eases from this speed; the lerp above closes fwdAccelFactor
			// times deltaTime of the gap, about 1 percent per 0.02 s step with 0.5.
			moveDirection.z = myFwdSpeed;
		}
		
		
		
		// Grounded zeroes vertical motion; airborne below rotateSpeed falls at a constant speed
		// equal to gravity rather than accelerating.
		isGrounded = charController.isGrounded;
		if (isGrounded){ 
			moveDirection.y = 0;
		}
		else{
			if(moveDirection.z < rotateSpeed){
				moveDirection.y = -gravity;
				lookAtTarget = false;
			}
			else{
				lookAtTarget = true;
			}
		}

		
		// Moves along the aircraft's own axes, so moveDirection.z is speed along its nose.
		charController.Move(transform.TransformDirection(moveDirection)* Time.deltaTime);
		
	}
}
