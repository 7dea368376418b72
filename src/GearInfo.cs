using System;
using UnityEngine;

/// <summary>
/// A gear item from the gear sheet: name, purchase cost, ore, wood, research cost, tier, cooldown
/// (seconds), description, research time.
/// </summary>
[Serializable]
public class GearInfo : ItemInfo
{
	public float cooldown;
	public int ore;
	public int wood;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0)
		{
			name = val;
			spriteName = "Gear" + val.Replace(" ", string.Empty);
		}
		else if (ndx == 7)
		{
			description = val;
			battleBarToolTip = val;
		}
	}

	public override void setNumber(int ndx, double val)
	{
		if (ndx == 1)
			purchaseCost = (int)val;
		else if (ndx == 2)
			ore = (int)val;
		else if (ndx == 3)
			wood = (int)val;
		else if (ndx == 4)
			researchCost = (int)val;
		else if (ndx == 5)
			tierUnlocked = (int)val;
		else if (ndx == 6)
			cooldown = (float)val;
		else if (ndx == 8)
			researchTime = (int)val;
	}
}
