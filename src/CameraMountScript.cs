/*
 * Snaps this transform to a tagged mount point's position and rotation, every frame normally or
 * every physics step in delayMode.
 */
using UnityEngine;

public class CameraMountScript : MonoBehaviour {
	
	public GameObject mountPoint;
	public Transform t;
	public Transform t_end;
	public Transform t_end_pivot;
	
	void Start() {
		t = transform;
	}
	
	public string mountPointTag = "CamMount1";
	public string pivotPointTag = "CamPivot1";
	public bool delayMode = false;
	
	void Update () {
		if (!delayMode) {
			mount();
		}
	}
	
	void FixedUpdate() {
		if (delayMode) {
			mount();
		}
	}
	
	void mount() {
		// Until a mount point is found, each call searches by tag. The call that finds it also
		// looks up the pivot, and snapping starts on the next call.
		if (mountPoint == null) {
			mountPoint = GameObject.FindGameObjectWithTag(mountPointTag);
			if (mountPoint == null) {
				return;
			}
			t_end = mountPoint.transform;
			t_end_pivot = GameObject.FindGameObjectWithTag(pivotPointTag).transform;
		}
		else {
			//don't search mount point if it's not existed. Like when loading game for develop.
			t.position = t_end.position;
			t.rotation = t_end.rotation;
		}
	}
}
