/*
 * Scales by screen over 1024×600, e.g. 2048×1200 gives 2, 2.
 */
using UnityEngine;

public class FitToScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.transform.localScale = new Vector3((float)Screen.width / 1024.0f, (float)Screen.height / 600.0f, 1);
	}
}
