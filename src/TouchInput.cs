using UnityEngine;

/// <sumary>
/// How to use
/// Just put this script with any GameObject and
/// Any game object that want to receive touch message
/// must implement touchDown, touchMove and touchUp 
/// and make it's a child of this game object.
/// </sumary>
public class TouchInput : MonoBehaviour
{
	// for mobile single device and desktop
    private const int touchLimit = 2;

    /// <summary>
    /// Starting camera for each touch; swapCamera exchanges it with secondCamera, and touchUp
    /// resets the finger's currCam to whichever is first at that moment.
    /// </summary>
    public Camera firstCamera;
    public Camera secondCamera;

    /// <summary>
    /// Camera each finger's gesture is bound to, so moves and the release go through the same
    /// camera that caught the press.
    /// </summary>
    private Camera[] currCam = new Camera[touchLimit];
    /// <summary>
    /// Keeps the mouse acting as finger 0 from the press until the release, including frames where
    /// the button is held.
    /// </summary>
    private bool mouseDrag = false;
    
    public int touchCount = 0;
    public float RayLen = 1.0f;

    public struct TouchPoint
    {
        public Vector2 pos2pre, pos2;
        public Vector3 pos3, pos3pre;
        public bool active;
    }


    /// <summary>
    /// Indexed by fingerId, so only fingers 0 and 1 are tracked; higher ids are dropped in Update.
    /// </summary>
    public TouchPoint[] touchPoints = new TouchPoint[touchLimit];
    /// <summary>
    /// Object grabbed by each finger; it keeps receiving moves and the release even after the
    /// finger slides off it, and is cleared on touchUp.
    /// </summary>
    public GameObject[] receivers = new GameObject[touchLimit];

    void Start()
    {
        for (int i = 0; i < touchLimit; i++) currCam[i] = firstCamera;
    }
	public void swapCamera(){
		Camera swap = firstCamera;
		firstCamera = secondCamera;
		secondCamera = swap;
	}

	
    void Update()
    {
        // Recounted each frame from the previous frame's state, before this frame's events are
        // applied.
        touchCount = 0;
        foreach (TouchPoint tp in touchPoints)
        {
            if (tp.active)
                touchCount++;
        }
    
        // Editor and desktop builds use the mouse as finger 0; every other platform reads real
        // touches.
        if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetMouseButtonDown(0) && !mouseDrag)
            {
                touchDown(0, Input.mousePosition);
                mouseDrag = true;
            }
            // Runs in the same frame as the press too, so a click sends touchDown followed at once
            // by touchMove.
            if (mouseDrag)
            {
                touchMove(0, Input.mousePosition);
            }
            if (Input.GetMouseButtonUp(0))
            {
                touchUp(0, Input.mousePosition);
                mouseDrag = false;
            }
        }
        else
        {
            // Stationary and Canceled phases are ignored, so a cancelled touch never sends touchUp
            // and its receiver stays set.
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId < touchLimit)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            touchDown(touch.fingerId, touch.position);
                            break;
                        case TouchPhase.Moved:
                            touchMove(touch.fingerId, touch.position);
                            break;
                        case TouchPhase.Ended:
                            touchUp(touch.fingerId, touch.position);
                            break;
                    }
                }// if (touch.fingerId < touchLimit)
            }// foreach(Touch touch in Input.touches)
        }
    }// Update


    void touchDown(int touch_id, Vector2 position)
    {
        updateTouch(touch_id, true, position, "touchDown");
    }
    void touchMove(int touch_id, Vector2 position)
    {
        updateTouch(touch_id, true, position, "touchMove");
    }
    void touchUp(int touch_id, Vector2 position)
    {
        updateTouch(touch_id, false, position, "touchUp");
        // Cleared after the release is sent so the next press raycasts again instead of reusing
        // the old object.
        receivers[touch_id] = null;
    }

    void updateTouch(int touch_id, bool active, Vector2 pos2, string strEvent)
    {
        switch (strEvent)
        {
            // The press tries the current camera first; if nothing is hit and a second camera
            // exists, it retries there and keeps that camera for the rest of the gesture.
            case "touchDown": 
                if (!updateTouchCamera(currCam[touch_id], touch_id, active, pos2, strEvent) && secondCamera != null)
                    if (updateTouchCamera(secondCamera, touch_id, active, pos2, strEvent))
                        currCam[touch_id] = secondCamera;
                break;
            case "touchMove":
                updateTouchCamera(currCam[touch_id], touch_id, active, pos2, strEvent);
                break;
            case "touchUp":
                updateTouchCamera(currCam[touch_id], touch_id, active, pos2, strEvent);
                // Resets for the finger's next gesture, whichever camera caught this one.
                currCam[touch_id] = firstCamera;
                break;
        }
    }
    bool updateTouchCamera(Camera cam, int touch_id, bool active, Vector2 pos2, string strEvent)
    {
        touchPoints[touch_id].active = active;
        touchPoints[touch_id].pos2 = pos2;
        touchPoints[touch_id].pos3 = cam.ScreenToWorldPoint(new Vector3(pos2.x, pos2.y, cam.nearClipPlane));
        bool bResult = rayCast(cam, touch_id, touchPoints[touch_id], strEvent);
        // Saved after the raycast so receivers see the new position while pos2pre/pos3pre still
        // hold the previous one.
        touchPoints[touch_id].pos2pre = touchPoints[touch_id].pos2;
        touchPoints[touch_id].pos3pre = touchPoints[touch_id].pos3;
        return bResult;
    }
    bool rayCast(Camera cam, int touch_id, TouchPoint tp, string strEvent)
    {
        // Raycasts only while the finger has no receiver, which in practice means on the press;
        // later events go to the object that was hit.
        if (receivers[touch_id] == null)
        {
            Ray ray = cam.ScreenPointToRay(new Vector3(tp.pos2.x, tp.pos2.y, cam.nearClipPlane));
            Debug.DrawRay(ray.origin, ray.direction * RayLen, Color.yellow);
            RaycastHit hit;
            // Hits only within RayLen world units of the near plane; a miss leaves the receiver
            // null and the event goes nowhere.
            if (Physics.Raycast(ray, out hit, RayLen))
            {
                receivers[touch_id] = hit.transform.gameObject;
            } 
        }
        if (receivers[touch_id] != null)
        {
            // Sent to the hit object and all its children; the world point on the near plane is
            // passed, not the screen point.
            receivers[touch_id].BroadcastMessage(strEvent, tp.pos3, SendMessageOptions.DontRequireReceiver);

            return true;
        }
        return false;
    }
    void OnDrawGizmos()
    {
        foreach (TouchPoint tp in touchPoints)
        {
            if (tp.active)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(tp.pos3, 0.1f);
            }
        }
    }
}
