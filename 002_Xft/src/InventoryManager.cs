using System;
using UnityEngine;

public class InventoryManager
{
	public EquippedItem getEquippedItem(int slotNumber, SLOT_TYPE slotType) { throw new NotImplementedException(); }
	public void equipInSlot(ItemInfo item, int slot, SLOT_TYPE slotType) { throw new NotImplementedException(); }
}
