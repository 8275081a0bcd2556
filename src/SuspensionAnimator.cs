using UnityEngine;

/// <summary>
/// Spins the wheel model from the collider's rpm and reports how far the suspension is compressed.
/// It sets the rolling sound's volume from ground speed and plays the touchdown sound once for each
/// new ground contact.
/// </summary>
public class SuspensionAnimator : MonoBehaviour 
{
	public SimAircraft aircraft;
	public WheelCollider wc;
	public Transform wheelRenderer;
	public float suspensionOutput;

	private WheelHit wheelhit;
	private Vector3 orgLocalPos;
	bool isTouchDown;

	public float spinDirection=-1.0f;
	
	public AudioSource wheelSoundEffect;

	private Transform t;
	
	// Use this for initialization
	void Start () 
	{
		orgLocalPos = wheelRenderer.localPosition;
		t=transform;

	}
	
	// Update is called once per frame
	void Update () 
	{
		wheelRenderer.RotateAroundLocal(new Vector3(1,0,0), spinDirection* wc.rpm/360);
		
		if(wc.GetGroundHit(out wheelhit))
		{
			// The gap between wheel bottom and contact point is taken over the suspension travel:
			// travel 0.5 and gap 0.1 give 0.8, and no gap gives 1.
			suspensionOutput = 1- (t.position.y - wc.radius - wheelhit.point.y) / wc.suspensionDistance ;
	
			if(wheelSoundEffect)
			{
				// Volume reaches 1 at a ground speed of 40.
				wheelSoundEffect.volume = aircraft.fwdGndspeed * 0.025f;
			}

			if(!isTouchDown)
			{
				isTouchDown=true;
				audio.Play();
			}
		}
		else
		{
			suspensionOutput = 0;
			
			if(wheelSoundEffect)
			{
				wheelSoundEffect.volume = 0;
			}
			
			wheelRenderer.localPosition = orgLocalPos;
			isTouchDown=false;
		}
	}
}
