using System;
using UnityEngine;

/// <summary>
/// One of the player's buildings. Level 0 is not built yet; 5 is the highest.
/// </summary>
[Serializable]
public class BuildingInfo : InfoBase
{
	public static int MAX_LEVEL = 5;

	public BuildingTypes buildingType;
	public int buildingLevel;
	public string purpose;
	public bool isResourceBuilding;
	/// <summary>Set while an order of this building runs; nothing in the game starts one yet.</summary>
	public bool orderInProcess;

	public BuildingInfo(BuildingTypes type)
	{
		buildingType = type;
		isResourceBuilding = type == BuildingTypes.FARM || type == BuildingTypes.LUMBER_MILL || type == BuildingTypes.FOUNDRY;
		if (type == BuildingTypes.FARM) { name = Strings.BUILDING_FARM; purpose = Strings.HARVEST_FOOD; }
		else if (type == BuildingTypes.LUMBER_MILL) { name = Strings.BUILDING_LUMBERMILL; purpose = Strings.HARVEST_LUMBER; }
		else if (type == BuildingTypes.FOUNDRY) { name = Strings.BUILDING_FOUNDRY; purpose = Strings.HARVEST_ORE; }
		else if (type == BuildingTypes.GRANARY) { name = Strings.BUILDING_GRANARY; purpose = Strings.PURPOSE_GRANARY; }
		else if (type == BuildingTypes.ARMORY) { name = Strings.BUILDING_ARMORY; purpose = Strings.PURPOSE_ARMORY; }
		else if (type == BuildingTypes.BLACKSMITH) { name = Strings.BUILDING_BLACKSMITH; purpose = Strings.PURPOSE_BLACKSMITH; }
		else if (type == BuildingTypes.LIBRARY) { name = Strings.BUILDING_LIBRARY; purpose = Strings.PURPOSE_LIBRARY; }
		else if (type == BuildingTypes.TOWN_HALL) { name = Strings.BUILDING_TOWNHALL; purpose = Strings.PURPOSE_TOWNHALL; }
	}

	/// <summary>e.g. "Farm\nLevel 2 of 5" or "Farm\nNot built yet".</summary>
	public string getInfoString()
	{
		if (buildingLevel == 0)
			return name + "\nNot built yet";
		return name + "\nLevel " + buildingLevel + " of " + MAX_LEVEL;
	}

	public bool isProcessingOrder()
	{
		return orderInProcess;
	}

	/// <summary>What the next level costs (at level 0, the purchase); null at the highest level.</summary>
	public BuildingUpgradeCosts getUpgradeCosts()
	{
		return GameDataManager.Instance().getBuildingCosts(buildingLevel + 1);
	}
}
