using UnityEngine;

/// <summary>
/// Example script showing how you can equip a specific item to the specified Inventory Equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick()
	{
		if (equipment == null) return;
		// Only the first database's items are used, and the list index is passed as the item's ID.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int itemLevel = 12;

		// Pick a random item
		int itemIndex = Random.Range(0, items.Count);
		InvBaseItem bi = items[itemIndex];
		InvGameItem gi = new InvGameItem(itemIndex, bi);

		// Assign a random quality and item level
		gi.quality = (InvGameItem.Quality)Random.Range(0, itemLevel);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip the item
		equipment.Equip(gi);
	}
}
