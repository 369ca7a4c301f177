// Stand-in for NGUI's example inventory (InvBaseItem, InvGameItem, InvEquipment, InvDatabase,
// UIItemSlot), used by the demo scripts: items in databases by id, equipped one per slot, a slot's
// label naming its item.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

[Serializable]
public class InvGameItem
{
	public enum Quality { }

	public Quality quality;
	public int itemLevel = 1;
	public readonly InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }
}

public class InvDatabase : MonoBehaviour
{
	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get { return Array.ConvertAll(FindObjectsOfType(typeof(InvDatabase)), o => (InvDatabase)o); }
	}

	/// <summary>The upper 16 bits pick the database, the lower 16 the item.</summary>
	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == id32 >> 16)
				return db.items.Find(i => i.id16 == (id32 & 0xFFFF));
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item in the slot and returns what was there before.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem previous = GetItem(slot);
		if (item == null) mItems.Remove(slot); else mItems[slot] = item;
		return previous;
	}

	public InvGameItem Equip(InvGameItem item) { return item == null ? null : Replace(item.baseItem.slot, item); }

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	/// <summary>The label names the item the slot holds.</summary>
	void Update()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.baseItem.name : "";
	}
}
