using System;
using UnityEngine;

public class EquippedItem
{
	public string name;
	public SLOT_TYPE slotType;
	public string toolTip;
	public string spriteName;
	public bool isItemType(ItemInfo item) { throw new NotImplementedException(); }
}
