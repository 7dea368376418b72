using System;
using UnityEngine;

public class BuildingInfo : InfoBase
{
	public BuildingTypes buildingType;
	public int buildingLevel;
	public string purpose;
	public bool isResourceBuilding;
	public string getInfoString() { throw new NotImplementedException(); }
	public bool isProcessingOrder() { throw new NotImplementedException(); }
	public BuildingUpgradeCosts getUpgradeCosts() { throw new NotImplementedException(); }
}
