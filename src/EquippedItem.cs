using System;
using UnityEngine;

/// <summary>
/// An item in a battle-bar slot. slotType NONE is an empty slot.
/// </summary>
[Serializable]
public class EquippedItem
{
	public string name;
	public SLOT_TYPE slotType;
	public string toolTip;
	public string spriteName;

	/// <summary>True when item is the game data row of this equipped item (same name).</summary>
	public bool isItemType(ItemInfo item)
	{
		return item != null && item.name == name;
	}
}
