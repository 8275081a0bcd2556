using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class SetCG : MonoBehaviour
{

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
