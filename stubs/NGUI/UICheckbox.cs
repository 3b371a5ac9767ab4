// Stand-in for NGUI's UICheckbox (replaces NGUI): keeps whether the box is checked; a click flips it
// and then sends functionName to the eventReceiver.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	void OnClick ()
	{
		isChecked = !isChecked;
		if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}
