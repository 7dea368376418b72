/*
 * Reads a worker type's name, sprite, description and costs from a data row, and exposes foodCost
 * through getResourceUnitCost.
 */
using UnityEngine;
using System;

[Serializable]
public class WorkerInfo : ItemInfo
{
	public int foodCost;
	public int populationMin;
	/// <summary>
	/// Neither setter assigns this field, so rows leave it at 20.
	/// </summary>
	public int buildCap = 20;
	
	public WorkerInfo ()
	{
	}
	
	public override void setString (int ndx, string val)
	{
		if (ndx == 0)
		{
			name = val;
			spriteName = "Portrait" + name.Replace(" ", string.Empty);
		}
		else if (ndx == 8)
			description = val;
	}
	
	public override void setNumber (int ndx, double val)
	{
		if (ndx == 2)
			purchaseCost = (int)val;
		else if (ndx == 3)
			foodCost = (int)val;
		else if (ndx == 4)
			populationMin = (int)val;
	}
	
	public override int getResourceUnitCost (string unitType)
	{
		if (unitType == "foodCost")
			return foodCost;
		
		return base.getResourceUnitCost(unitType);
	}
}
