/*
 * Lets the player aim a gun turret through the aim camera. Once a second SlowUpdate switches
 * between AI and player control when the main camera's name or the autopilot state changes,
 * swapping which camera mount script is enabled. While active, Update selects weapon 0 and turns
 * the gun toward whatever the forward ray hits within 5000 units on hitLayer.
 */
using UnityEngine;

public class GunTurretController : MonoBehaviour
{
	public CameraMountAccelPan cameraMountAccelPan;
	public CameraMountZoomPan cameraMountZoomPan;
	public LayerMask hitLayer;
	public Transform tGun;

	private Transform t;

	public AIGunner AIGunnerToDisable;
	public SimHeliAutoPilot heliAP;
	public WeaponsManager wpManager;
	private string cameraName = "cameraAim";
	private float range = 5000.0f;
	public RaycastHit hit;
	public Vector3 hitPoint;
	
	public bool isActive = false;
	
	void Start ()
	{
		t = transform;
		InvokeRepeating ("SlowUpdate", 0.0f, 1.0f);
	}
	
	void SlowUpdate ()
	{
		if (UnityEngine.Camera.mainCamera.name != cameraName || heliAP.activate != true) {//deactivate
			// isActive makes each switch run once, on the change, not on every tick.
			if (isActive) {	
			
				AIGunnerToDisable.enabled = true;
				tGun.localEulerAngles = Vector3.zero;
				cameraMountAccelPan.enabled = false;
				cameraMountAccelPan.ResetZoomPan ();
				cameraMountZoomPan.enabled = true;
				isActive = false;
			}
		} else {//activate
			if (isActive == false) {
				
				AIGunnerToDisable.enabled = false;
				AIGunnerToDisable.tGun.localEulerAngles = Vector3.zero;
				cameraMountAccelPan.enabled = true;
				cameraMountZoomPan.ResetZoomPan ();
				cameraMountZoomPan.enabled = false;
				isActive = true;
			}
		}
	}
	
	void Update ()
	{
		if (!isActive)
			return;
		
		wpManager.SetWeapon (0);
		
		if (Physics.Raycast (t.position, t.forward, out hit, range, hitLayer)) {
			hitPoint = hit.point;
			tGun.LookAt (hit.point);
		}
	}
}
