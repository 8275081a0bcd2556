using UnityEngine;

/// <summary>
/// Turns touchDown, touchMove and touchUp events into a draggable control. While held, the object
/// follows the finger from where it was grabbed, and output holds its offset from the start
/// position divided by the travel range. A short press sends TouchTap to the target and to this
/// object, and a long hold sends TouchDown repeatedly. Tap and hold timing both use counter, which
/// counts physics steps and restarts on each press.
/// </summary>
public class TouchReceiver : MonoBehaviour 
{
	public GameObject touchEventTarget;
	public bool allowDrag=true;
	public bool DragXAxisAllow=true;
	public bool DragYAxisAllow=true;
	public bool allowTap=false;

	/// <summary>
	/// Tap window in physics steps: a release after 1 to 19 steps counts as a tap.
	/// </summary>
	int tapMinTime=0;
	int tapMaxTime=20;
	public bool allowTapHold=false;
	public int tapHoldTime=100;
	public bool autoCenter;

	public bool ReverseX;
    public bool ReverseY;

	public float sense=0.05f;

	public Vector2 travelLimitMax=new Vector2(0.25f,0.25f);
	public Vector2 travelLimitMin=new Vector2(-0.25f,-0.25f);

	public Vector2 output=Vector2.zero;
	public Vector3 touchPosition=Vector3.zero;
	
	Transform t;
	public Vector3 orgPos;
	Vector3 downPos;
	Vector3 downOrgPos;
	bool down=false;

	int counter=0;
	int counterMax=1000;// opps overflow!
	
    float dx=0;
	float dy=0;
	float dz=0;

	float prevDy;
	float prevDx;

	// Use this for initialization
	void Start ()
	{
		t=transform;

		orgPos=new Vector3(t.position.x,t.position.y,t.position.z);

		downPos = orgPos;
	}

	// Monitor Hold Events
	void FixedUpdate()
	{
		counter++;
        // Keeps counter at 1001 or below, so a hold time above 1000 would never be reached.
        if(counter>counterMax) counter=0; // overflow prevention
		
		// With tapHoldTime 100, a held touch sends TouchDown every 101 steps, because counter
		// restarts after each send.
		if(down && counter>tapHoldTime && allowTapHold)
		{
            if(touchEventTarget) touchEventTarget.BroadcastMessage("TouchDown",name);
			counter=0;
		}
	}
	
	void touchDown(Vector3 pos)   // Hold Event
    {
		touchPosition=pos;

		// Only the first contact records the anchor and clears the last drag's offset, so later
		// touchDown calls during a hold don't move it.
		if(!down)
		{
			downPos=pos;
			downOrgPos=t.position;
			prevDx=0;
			prevDy=0;
			down=true;
			
			counter=0;// track longer hold vs tapping
		}
    }
	
    void touchMove(Vector3 dest) // Drag Events
    {
		touchPosition=dest;

		if(allowDrag && down)
		{
			float curX=t.position.x;
			float curY=t.position.y;
			
			if(DragXAxisAllow)
			{
				dx=dest.x - downPos.x ;
				float delta=dx-prevDx;

				// Past a limit, moves further outward are dropped but moves back still apply. The
				// check uses the position before this move, so one large drag can still end beyond
				// the limit. A return here also skips the Y axis and output for this event.
				if(curX-orgPos.x < travelLimitMin.x && delta< 0) return;
				if(curX-orgPos.x > travelLimitMax.x && delta> 0) return;

				prevDx=dx;
			}
			
			if(DragYAxisAllow)
			{
				dy=dest.y - downPos.y ;
				float delta=dy-prevDy;
				
				if(curY-orgPos.y < travelLimitMin.y && delta< 0) return;
				if(curY-orgPos.y > travelLimitMax.y && delta> 0) return;

				prevDy=dy;
			}

			float resultX = curX - orgPos.x;
			float resultY = curY - orgPos.y;
			
			if(ReverseX) resultX = -resultX;
			if(ReverseY) resultY = -resultY;
			
			// With limits of ±0.25 the range is 0.5, so an offset of 0.25 gives 0.5. Output uses
			// the position from before this move.
			output = new Vector2(resultX / Mathf.Abs(travelLimitMax.x - travelLimitMin.x) ,
						resultY / Mathf.Abs(travelLimitMax.y - travelLimitMin.y));
			
			// dz keeps its initial 0, so depth stays where the grab began.
			t.position=new Vector3(downOrgPos.x+dx,
				downOrgPos.y+dy,
				downOrgPos.z+dz);
		}
    }
	
    void touchUp(Vector3 pos) // Stop Event, can Perform Tap Event
    {
		touchPosition=Vector3.zero;

		if(down)
		{
        	// With autoCenter, release snaps the object back to its start position and zeroes
        	// output.
        	if(autoCenter) resetTouch();
			
			down=false;
			
			if(allowTap && counter < tapMaxTime && counter>tapMinTime)
			{
				if(touchEventTarget!=null)	touchEventTarget.BroadcastMessage("TouchTap",name,SendMessageOptions.DontRequireReceiver);
				// Sender himself
				BroadcastMessage("TouchTap",name,SendMessageOptions.DontRequireReceiver);
			}
		}
    }

	public void resetTouch()
	{
		t.position = orgPos;
		output = Vector2.zero;
	}

	public void setTouchEventTarget(GameObject target)
	{
		touchEventTarget = target;
	}

	public void setAllowHold(bool val)
	{
		allowTapHold = val;
	}
}
