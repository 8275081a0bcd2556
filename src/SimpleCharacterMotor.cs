/*
 * Moves a CharacterController each frame along moveDirection in local axes, with gravity; the
 * disable and EnableSimpleController messages switch it off and on.
 */
using UnityEngine;

public class SimpleCharacterMotor : MonoBehaviour {
	
	public CharacterController charController;
	public bool isGrounded;
	
	public float gravity = 9.8f;
	public Vector3 moveDirection = Vector3.zero;
	
	public bool isEnable = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(charController.enabled){
			isGrounded = charController.isGrounded;
			if (isGrounded){ 
				moveDirection.y = 0;
			}
			else{
				// Fall speed accumulates while airborne and resets on landing: after 1 second in
				// the air, y is about -9.8.
				moveDirection.y -= gravity * Time.deltaTime;
			}
			
			
			charController.Move(transform.TransformDirection(moveDirection)* Time.deltaTime);
		}
	 
	}
	
	void disable(){
		charController.enabled = false;
		isEnable = false;
	}
	
	void EnableSimpleController(){
		charController.enabled = true;
		isEnable = true;
	}
	
}
