/*
 * Adds a MeshCollider to each direct child when this component is enabled and destroys one when it
 * is disabled. Children therefore have mesh collisions only while it is active.
 */
using UnityEngine;

public class MeshColliderManagerOnActive : MonoBehaviour {
	
	private void OnEnable(){
		colliderForchildren(true);
	}
	
	private void OnDisable(){
		colliderForchildren(false);
	}
	
	private void colliderForchildren(bool status){
		
		for(int i=0; i<transform.childCount; i++){
			Transform t = transform.GetChild(i);
			
			if(status){
				t.gameObject.AddComponent<MeshCollider>();
			}else{
				Destroy(t.gameObject.GetComponent<MeshCollider>());
			}
			
		}
		
	}
}
