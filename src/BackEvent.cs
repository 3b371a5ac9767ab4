using System;
using UnityEngine;

/// <summary>
/// Raises the static Back on each release of the back key. Only one handler is kept when handlers
/// are assigned, not added.
/// </summary>
public class BackEvent : MonoBehaviour
{
    public static Action Back;

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyUp (KeyCode.Escape) && Back != null) 
		{
			Back();
		}
    }
}
