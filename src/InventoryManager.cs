using System;
using UnityEngine;

/// <summary>
/// The battle bar: six gear slots, six spell slots and two troop slots.
/// </summary>
[Serializable]
public class InventoryManager
{
	public EquippedItem[] gearSlots = new EquippedItem[6];
	public EquippedItem[] spellSlots = new EquippedItem[6];
	public EquippedItem[] troopSlots = new EquippedItem[2];

	private EquippedItem[] slotsOf(SLOT_TYPE slotType)
	{
		if (slotType == SLOT_TYPE.GEAR) return gearSlots;
		if (slotType == SLOT_TYPE.SPELL) return spellSlots;
		if (slotType == SLOT_TYPE.TROOP) return troopSlots;
		return null;
	}

	/// <summary>The item in the slot, or null for an empty or unknown slot.</summary>
	public EquippedItem getEquippedItem(int slotNumber, SLOT_TYPE slotType)
	{
		EquippedItem[] slots = slotsOf(slotType);
		if (slots == null || slotNumber < 0 || slotNumber >= slots.Length) return null;
		return slots[slotNumber];
	}

	/// <summary>
	/// Puts the item in the slot (null empties it). An item already in another slot of the bar
	/// moves out of it; a slot outside the bar is refused.
	/// </summary>
	public void equipInSlot(ItemInfo item, int slot, SLOT_TYPE slotType)
	{
		EquippedItem[] slots = slotsOf(slotType);
		if (slots == null || slot < 0 || slot >= slots.Length)
		{
			Debug.Log("No slot " + slot + " of type " + slotType);
			return;
		}
		if (item == null)
		{
			slots[slot] = null;
			return;
		}
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i] != null && slots[i].isItemType(item)) slots[i] = null;
		}
		EquippedItem equipped = new EquippedItem();
		equipped.name = item.name;
		equipped.slotType = slotType;
		equipped.toolTip = item.battleBarToolTip;
		equipped.spriteName = item.getSpriteName();
		slots[slot] = equipped;
	}
}
