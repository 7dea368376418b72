/// <summary>
/// Tile group shapes by match size, from none up to eight or more.
/// </summary>
public enum TILE_GROUP_SHAPE
{
	MATCHNULL		= 0,
	MATCH3,
	MATCH4,
	MATCH5,
	MATCH5L,		//May not use, may need
	MATCH5T,		//May not use, may need
	MATCH6,
	MATCH7,
	MATCH8PLUS
}
