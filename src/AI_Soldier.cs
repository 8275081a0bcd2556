/*
 * Drives a soldier waiting for a ride. Every 5 seconds SlowUpdate scans transportLayer within
 * transportRadius for a SimTransportable with a free seat. FixedUpdate then turns toward that
 * target and runs at it, or stands when there is none. GetInPermitted, disable, enable and SetMode
 * are message handlers that switch mode and movement; enable moves the soldier to a deploy point
 * and runs it off for a few seconds.
 */
using UnityEngine;
using System.Collections;

public class AI_Soldier : MonoBehaviour {
	
	public FastAnimation fAnimation;
	
	public SimpleCharacterMotor controller;
	
	Transform t;
	public Transform tCharMesh;
	public Transform target;
	
	float runningSpeed = 3;
	
	float transportRadius = 100;
	
	public LayerMask transportLayer;
	
	[System.Serializable]
	public enum AIMode{
		WaitingForTransport,
		Deployed,
		Transporting
	};
	
	public AIMode actionMode;
	
	public bool isEnable = true;
	
	// Use this for initialization
	void Start () {
		
		t = transform;
		// A random first delay of up to 5 seconds staggers the scans of many soldiers.
		InvokeRepeating("SlowUpdate",Random.Range(0f,5f),5);
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		// While disabled the mesh rotation is reset and no movement is set.
		if(!isEnable){
			
			if(tCharMesh){
				tCharMesh.localEulerAngles = Vector3.zero;
			}
			
			return;
		}
		
		if(actionMode == AIMode.WaitingForTransport){
			
			if(target){
				
				// The target is flattened to the soldier's own height, so turning only yaws and
				// never tilts it.
				Vector3 lookTarget = new Vector3(target.position.x,t.position.y,target.position.z);
				
				t.LookAt(lookTarget);
				if(tCharMesh){
					tCharMesh.LookAt(lookTarget);
				}
				
				controller.moveDirection.z = runningSpeed;
				
				if(fAnimation){
					fAnimation.aniMode = FastAnimation.AniMode.Run;
				}
			}
			else{
				
				controller.moveDirection.z = 0;
				
				if(fAnimation){
					fAnimation.aniMode = FastAnimation.AniMode.Stand;
				}

			}
			
		}

	}
	
	void SlowUpdate(){
		if(!isEnable){
			return;
		}
		
		if(actionMode == AIMode.WaitingForTransport){
			
			Collider[] hitColliders = Physics.OverlapSphere(t.position,transportRadius,transportLayer);
			
			if(hitColliders.Length > 0){
				
				
				// Each collider with a free seat overwrites target, so the last such one in the
				// array wins.
				foreach(Collider hit in hitColliders){
					
					GameObject vehicle = hit.gameObject;
					
					
					SimTransportable st = vehicle.GetComponent<SimTransportable>();
					
					if(st.availableSeat > 0){
						target = hit.transform;
					}
					
					
				}
				
			}
			else{
				target = null;
			}
			
		}
		
	}
	
	void GetInPermitted(GameObject source){
		// Matched by name, so any vehicle sharing the target's name also passes.
		if(target != null && source.name == target.name){
			source.BroadcastMessage("PleaseTakeMe", gameObject);
		}
	}
	
	/// <summary>
	/// SimpleCharacterMotor has a method of the same name.
	/// </summary>
	void disable(){
		if(fAnimation){
			fAnimation.aniMode = FastAnimation.AniMode.Sit;
		}
		
		isEnable = false;
	}
	
	IEnumerator enable(Transform tDeploy){
		
		if(fAnimation){
			fAnimation.aniMode = FastAnimation.AniMode.Run;
		}
		
		yield return new WaitForSeconds(Random.Range(0f,5f));
		actionMode = AIMode.Deployed;
		
		target = null;
		transform.position = tDeploy.position;
		transform.rotation = tDeploy.rotation;
		// Adds a random yaw of up to 45 degrees either way, so deployed soldiers spread out.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Random.Range(-45f,45f), transform.eulerAngles.z);
		
		BroadcastMessage("EnableSimpleController");
		
		isEnable = true;
		
		controller.moveDirection.z = runningSpeed;
		
		// Runs forward for 5 to 7 seconds, then stops and stands.
		yield return new WaitForSeconds(Random.Range(5f,7f));
	
		controller.moveDirection.z = 0;
		
		if(fAnimation){
			fAnimation.aniMode = FastAnimation.AniMode.Stand;
		}


	}
	
	void SetMode(string s){
			
			switch(s){
			case "Transporting":
			actionMode = AIMode.Transporting;
			break;
			
			case "Deployed":
			actionMode = AIMode.Deployed;
			break;
			
			// The accepted string is WaitForTransport, not the enum name; any other string leaves
			// the mode unchanged.
			case "WaitForTransport":
			actionMode = AIMode.WaitingForTransport;
			break;
		
		}
		
	}
}
