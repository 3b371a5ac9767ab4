// Stand-in for the item slot of NGUI's inventory example (replaces NGUI): the base that says which
// item a slot shows and how a dropped item replaces it. The icon and label show the observed item;
// a click takes the item up, or puts the item taken up in and takes up what was there. No cursor.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UILabel label;

	// The item a click took up, until a click puts it in a slot.
	static InvGameItem mDraggedItem;
	InvGameItem mItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		mDraggedItem = Replace(mDraggedItem);
	}

	void Update ()
	{
		InvGameItem i = observedItem;
		if (mItem == i) return;
		mItem = i;
		if (label != null) label.text = i != null ? i.baseItem.name : "";
		if (icon != null)
		{
			icon.enabled = i != null;
			if (i != null) icon.spriteName = i.baseItem.iconName;
		}
	}
}
