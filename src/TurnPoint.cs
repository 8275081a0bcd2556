using UnityEngine;

/// <summary>
/// On the first entry of a Player-tagged collider, marks itself reached and sends TurnPointReached
/// to its parents.
/// </summary>
public class TurnPoint : MonoBehaviour {

	public bool isReached;
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag != "Player") return;

		if(!isReached)
		{
			isReached=true;
			SendMessageUpwards("TurnPointReached");
		}
	}
}
