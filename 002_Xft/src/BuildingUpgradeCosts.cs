using System;
using UnityEngine;

public class BuildingUpgradeCosts
{
	public int wood;
	public int population;
	public int coins;
	public int ore;
}
