// Stand-in for NGUI's UIDraggablePanel (replaces NGUI): moves the panel, and a drag on it moves it
// along x by the drag; no clipping, no momentum.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	void OnDrag (Vector2 delta)
	{
		MoveRelative (new Vector3 (delta.x, 0, 0));
	}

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
