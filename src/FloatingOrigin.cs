using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin : MonoBehaviour
{
	// The transform will be checked every [threshold] units and moved back the the origin if it have moved this far
	public float threshold = 100.0f;
	public bool isActive = true;
	private bool isWarninged = false;
	
	void Start ()
	{
		// Outside the OSX editor the inspector value is overridden, so only there can isActive
		// stay false.
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			isActive = true;
		}
		
		if (isActive == true)
		{
			           
			// Every 3 seconds the shift check is broadcast to this object and its children.
			InvokeRepeating("SlowUpdate", 0.0f, 3);
		}
		else
		{
			if(isWarninged == false)
				Debug.LogWarning("Floating point disabled");
			isWarninged = true;
		}
	}
	
	void SlowUpdate ()
	{
		BroadcastMessage("CheckToMove");
	}
	
	IEnumerator CheckToMove ()
	{
		var cameraPosition = gameObject.transform.position;
		
		// Check to see if the current camera veector have moved further out then the threshold
		if (cameraPosition.magnitude > threshold)
		{
			// Trails are off for a second around the jump so the shift does not draw a streak.
			Object[] objects_trail_render = FindObjectsOfType(typeof(TrailRenderer));
			foreach (Object o in objects_trail_render)
			{
				var tren = (TrailRenderer) o;
				tren.enabled = false;
			}
			
			yield return new WaitForSeconds(1.0f);
			
			Object[] objects_CharacterController = FindObjectsOfType(typeof(CharacterController));
			foreach (Object o in objects_CharacterController)
			{
				var charCon= (CharacterController) o;
				if (charCon.enabled == true)
				{
					// isTrigger records which controllers were enabled, so only those are
					// re-enabled after the shift.
					charCon.isTrigger = true;
				}
				else
				{
					charCon.isTrigger = false;	
				}
				
				charCon.enabled = false;
			}
			
			//Get all transforms..
			Object[] objects = FindObjectsOfType(typeof(Transform));
			foreach (Object o in objects)
			{
				var t = (Transform) o;
				
				// Don't move root objects
				//and don't move Terrain heightMap
				//layer 9 is terrain heightmap
				if (t.parent == null && t.gameObject.layer != 9 && t.gameObject.tag != "CloudManager")
				{
					t.position -= cameraPosition;
				}
			}
			
			foreach (Object o in objects_CharacterController)
			{
				var charCon = (CharacterController) o;
				if (charCon.isTrigger == true)
				{
					charCon.enabled = true;
				}
			}
			
			// Also move all particles
			objects = FindObjectsOfType(typeof(ParticleEmitter));
			foreach (Object o in objects)
			{
				var pe = (ParticleEmitter) o;
				
				Particle[] emitterParticles = pe.particles;
				for (var i = 0; i < emitterParticles.Length; i++)
				{
					emitterParticles[i].position -= cameraPosition;
				}
				pe.particles = emitterParticles;
			}
			
			foreach (Object o in objects_trail_render)
			{
				TrailRenderer tren = (TrailRenderer) o;
				// Skips trails destroyed during the wait.
				if (tren)
				{
					tren.enabled = true;
				}
			}
		}
	}

}
