using System;
using UnityEngine;

public class ItemInfo : InfoBase
{
	public int researchTime;
	public int researchCost;
	public int purchaseCost;
	public int tierUnlocked;
	public string spriteName;
	public string battleBarToolTip;
	public string getSpriteName() { throw new NotImplementedException(); }
	public string getDescription() { throw new NotImplementedException(); }
	public virtual int getResourceUnitCost(string unitType) { throw new NotImplementedException(); }
}
