// Stand-in for the item slot of NGUI's inventory example (replaces NGUI): the base that says which
// item a slot shows and how a dropped item replaces it; no drag and drop, no icon.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);
}
