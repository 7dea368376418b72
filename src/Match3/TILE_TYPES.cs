/*
 * Kinds of Match3 tile: NONE is -1, NORMAL 0, and BLOCKED 4.
 */
namespace Match3
{
	public enum TILE_TYPES
	{
		NONE=-1,
		NORMAL=0,
		LOCKED,
		DOUBLE_LOCKED,
		FROZEN,
		BLOCKED
	};
}
