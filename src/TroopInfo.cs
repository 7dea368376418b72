/*
 * Describes a troop type read from a data row and tracks one troop's hitpoints during battle.
 * setString and setNumber fill fields by index. Index 8 is parsed into named battle values, which
 * getBattleDataValue later looks up. clone gives a separate object whose hitpoints can change
 * independently, though it shares the battleData array.
 */
using UnityEngine;
using System;

[Serializable]
public class TroopInfo : ItemInfo
{
	public enum TroopType
	{
		Archer, Scout, Stoner, Healer, Druid
	};
	
	public int foodCost;
	public int populationMin;
	public float hitpoints;
	[System.NonSerialized]
	public float maxHitpoints;
	public TroopType troopType;
	public TroopBattleData[] battleData;
	
	public TroopInfo ()
	{
	}
	
	/// <summary>
	/// Index 7 goes through Enum.Parse, which is case-sensitive and throws for any name outside
	/// TroopType.
	/// </summary>
	public override void setString (int ndx, string val)
	{
		if (ndx == 0)
		{
			name = val;
			// Spaces are removed, so "Heavy Archer" yields the sprite "PortraitHeavyArcher".
			spriteName = "Portrait" + val.Replace(" ", string.Empty);
		}
		else if (ndx == 5)
		{
			description = val;
			battleBarToolTip = val;
		}
		else if (ndx == 7)
			troopType = (TroopType)System.Enum.Parse(typeof(TroopType), val);
		else if (ndx == 8)
		{
			// Column 8 holds entries separated by ';', each "name=value". Names containing "range" (any case)
			// take "min-max", e.g. "attackRange=2-5" becomes Vector2(2, 5). Other names take one
			// float, e.g. "damage=3" becomes 3f.
			string[] data = new string[0];
			
			if (val.Contains(";"))
				data = val.Split(';');
			else
				data = new string[1] {val};
			
			battleData = new TroopBattleData[data.Length];
			for (int a = 0; a < data.Length; a++)
				battleData[a] = buildBattleData(data[a]);
		}
	}
	
	public override void setNumber (int ndx, double val)
	{
		if (ndx == 1)
			purchaseCost = (int)val;
		else if (ndx == 2)
			foodCost = (int)val;
		else if (ndx == 3)
			populationMin = (int)val;
		else if (ndx == 4)
			tierUnlocked = (int)val;
		else if (ndx == 6)
		{
			hitpoints = (float)val;
			// Setting hitpoints also resets the maximum, so both start out equal.
			maxHitpoints = hitpoints;
		}
	}
	
	public override int getResourceUnitCost (string unitType)
	{
		if (unitType == "foodCost")
			return foodCost;
		
		return base.getResourceUnitCost(unitType);
	}
	
	public TroopInfo clone ()
	{
		TroopInfo cloned = new TroopInfo();
		
		cloned.researchTime = researchTime;
		cloned.researchCost = researchCost;
		cloned.purchaseCost = purchaseCost;
		cloned.tierUnlocked = tierUnlocked;
		cloned.spriteName = spriteName;
		cloned.name = name;
		cloned.description = description;
		cloned.foodCost = foodCost;
		cloned.populationMin = populationMin;
		cloned.hitpoints = hitpoints;
		// The maximum is taken from the current hitpoints, so a troop at 4 of 10 clones to 4 of 4.
		// battleData is the same array, not a copy.
		cloned.maxHitpoints = hitpoints;
		cloned.troopType = troopType;
		cloned.battleData = battleData;
		
		return cloned;
	}
	
	public bool isDead ()
	{
		// Zero counts as dead, as do negative values left by damage that exceeds the remaining
		// hitpoints.
		return hitpoints <= 0;
	}
	
	/// <summary>
	/// Returns the first entry whose name matches exactly, including case. The value comes back
	/// boxed as a float or a Vector2, and the caller must cast it.
	/// </summary>
	public object getBattleDataValue (string dataName, object defaultRet)
	{
		if (battleData == null)
			return defaultRet;
		
		// An entry without "=" (a trailing ';') was stored as null.
		for (int a = 0; a < battleData.Length; a++)
		{
			if (battleData[a] != null && battleData[a].dataName.Equals(dataName))
				return battleData[a].data;
		}
		
		return defaultRet;
	}
	
	private TroopBattleData buildBattleData (string inCode)
	{
		// Numbers are parsed with float.Parse under the current culture. A name containing "range"
		// needs "min-max" form; without the '-', reading nums[1] throws IndexOutOfRangeException.
		if (!inCode.Contains("="))
			return null;
		
		TroopBattleData dat = new TroopBattleData();
		string[] split = inCode.Split('=');
		dat.dataName = split[0];
		
		if (dat.dataName.ToLower().Contains("range"))
		{
			Vector2 range = Vector2.zero;
			string[] nums = split[1].Split('-');
			range.x = float.Parse(nums[0]);
			range.y = float.Parse(nums[1]);
			
			dat.data = range;
		}
		else
		{
			float numVal = float.Parse(split[1]);
			dat.data = numVal;
		}
		
		return dat;
	}
	
	
	[System.Serializable]
	public class TroopBattleData
	{
		public string dataName;
		public System.Object data;
	}
}
