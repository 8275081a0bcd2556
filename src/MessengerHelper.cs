/*
 * Persists across scene loads; disabling it runs OVRMessenger cleanup.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad (gameObject);
    }
	
	public void OnDisable()
	{
		OVRMessenger.Cleanup ();
	}
}
