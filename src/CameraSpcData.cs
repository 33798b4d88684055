using UnityEngine;

/// <summary>
/// Only holds a string list set in the Inspector; no behaviour.
/// </summary>
public class CameraSpcData : MonoBehaviour
{

    public string[] list;

	// Use this for initialization
	void Awake ()
	{
	}
}
