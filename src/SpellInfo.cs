using System;
using UnityEngine;

/// <summary>
/// A spell from the spells sheet: name, research cost, tier, runes to match, description,
/// research time.
/// </summary>
[Serializable]
public class SpellInfo : ItemInfo
{
	public int runesToMatch;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0)
		{
			name = val;
			spriteName = "Spell" + val.Replace(" ", string.Empty);
		}
		else if (ndx == 4)
		{
			description = val;
			battleBarToolTip = val;
		}
	}

	public override void setNumber(int ndx, double val)
	{
		if (ndx == 1)
			researchCost = (int)val;
		else if (ndx == 2)
			tierUnlocked = (int)val;
		else if (ndx == 3)
			runesToMatch = (int)val;
		else if (ndx == 5)
			researchTime = (int)val;
	}
}
