// Stand-in for NGUI's UISlider (replaces NGUI): keeps the slider's value (0 to 1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
