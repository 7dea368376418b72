/// <summary>
/// Resource kinds a cost can be paid in, with fixed ids and NONE as zero.
/// </summary>
public enum RESOURCE_COST_TYPES
{
	NONE		= 0,
	ORE			= 1,
	COIN		= 2,
	FOOD		= 3,
	TIME		= 4,
	WOOD		= 5
}
