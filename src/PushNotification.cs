using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class PushNotification : MonoBehaviour
{
	void Start ()
	{
	}
}
