/// <summary>
/// Building kinds with fixed integer ids, where NONE is zero.
/// </summary>
public enum BuildingTypes
{
	NONE				= 0,
	TOWN_HALL			= 1,
	FARM				= 2,
	LUMBER_MILL			= 3,
	GRANARY				= 4,
	LIBRARY				= 5,
	ARMORY				= 6,
	BLACKSMITH			= 7,
	FOUNDRY				= 8,
}
