using System;
using UnityEngine;

/// <summary>
/// A gear, spell, troop or worker that the player researches and buys.
/// </summary>
[Serializable]
public class ItemInfo : InfoBase
{
	public int researchTime;
	public int researchCost;
	public int purchaseCost;
	public int tierUnlocked;
	public string spriteName;
	public string battleBarToolTip;

	public string getSpriteName()
	{
		return spriteName;
	}

	public string getDescription()
	{
		return description;
	}

	/// <summary>
	/// The cost named by unitType ("purchaseCost" or "researchCost", in triads); subclasses add their
	/// own units such as "foodCost". An item costs nothing in a unit it does not list.
	/// </summary>
	public virtual int getResourceUnitCost(string unitType)
	{
		if (unitType == "purchaseCost")
			return purchaseCost;
		if (unitType == "researchCost")
			return researchCost;
		return 0;
	}
}
