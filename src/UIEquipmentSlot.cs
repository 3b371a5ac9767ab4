using UnityEngine;

/// <summary>
/// Inventory slot class specialized for Equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	/// <summary>
	/// With no equipment assigned, the slot shows nothing and hands any dropped item straight back.
	/// </summary>
	public InvBaseItem.Slot slot;

	// Equipment slots reference equipped items directly
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	// Because all items are stored in the equipment, simply
	// returning the item that was dropped works just fine.
	protected override InvGameItem Replace (InvGameItem item) { return equipment != null ? equipment.Replace(slot, item) : item; }
}
