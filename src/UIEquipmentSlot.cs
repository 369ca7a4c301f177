using UnityEngine;

/// <summary>
/// This script contains some example code of how you could set up an inventory system.
/// It's a visual representation of the InvSlot component. See it for comments.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Without equipment the slot shows nothing, and Replace hands the item back unchanged.
	/// </summary>
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item) { return equipment != null ? equipment.Replace(slot, item) : item; }
}
