/*
 * Holds an owner name, set in the inspector or by a SetOwnerName message.
 */
using UnityEngine;

public class OwnerInfo : MonoBehaviour {

	public string ownerName;
	
	private void SetOwnerName (string name){
		ownerName = name;
	}
}
