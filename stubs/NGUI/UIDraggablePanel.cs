// Stand-in for NGUI's UIDraggablePanel (replaces NGUI): moves the panel; no clipping, no dragging.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
	}

	// The game's copy of NGUI added this to spring the panel by an offset; here it moves at once.
	public void SpringPanelMove (Vector3 relative)
	{
		transform.localPosition += relative;
	}
}
