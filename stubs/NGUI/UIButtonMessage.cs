// Stand-in for NGUI's UIButtonMessage (replaces NGUI): a click sends functionName to the target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
