/*
 * Equips this object, once at start, with one random roll of each item listed in itemIDs. Each ID
 * is looked up in InvDatabase, wrapped in an InvGameItem with random quality and level, and passed
 * to the InvEquipment on this object, which is added if missing.
 */
using UnityEngine;

/// <summary>
/// Example script showing how you can equip a specific item to the specified Inventory Equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// With int arguments Random.Range excludes the upper bound, so quality is drawn from 0
			// to 11.
			int itemLevel = 12;

			for(int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(itemID, bi);
					gi.quality = (InvGameItem.Quality)Random.Range(0, itemLevel);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Runs even for an empty or null list, so the component is always removed after its first
		// Start.
		Destroy(this);
	}
}
