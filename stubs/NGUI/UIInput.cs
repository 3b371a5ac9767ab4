// Stand-in for NGUI's UIInput (replaces NGUI): keeps the text typed into the field.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text = "";
}
