// Stand-in for NGUI's UISlider (replaces NGUI): keeps the slider's value (0 to 1); a press or drag
// sets it from where the touch falls along the bar, then sends functionName to the eventReceiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	// The bar's size in screen points; it runs rightward from the object's x.
	public Vector2 fullSize = new Vector2(100f, 20f);

	void OnPress (bool pressed)
	{
		if (pressed) UpdateDrag();
	}

	void OnDrag (Vector2 delta)
	{
		UpdateDrag();
	}

	void UpdateDrag ()
	{
		sliderValue = Mathf.Clamp01((UICamera.currentTouch.pos.x - transform.position.x) / fullSize.x);
		if (eventReceiver != null) eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
	}
}
