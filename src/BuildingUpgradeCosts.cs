using System;
using UnityEngine;

/// <summary>
/// What the next level of a building costs.
/// </summary>
public class BuildingUpgradeCosts
{
	public int wood;
	public int population;
	public int coins;
	public int ore;
}
