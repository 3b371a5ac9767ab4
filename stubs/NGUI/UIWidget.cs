// Stand-in for NGUI's UIWidget (replaces NGUI): the base of the widgets, keeping their colour; no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
