// Stand-in for NGUI's UICheckbox (replaces NGUI): keeps whether the box is checked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}
