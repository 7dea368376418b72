namespace Match3
{
	public enum TILE_TYPES
	{
		NORMAL=0,
		LOCKED,
		DOUBLE_LOCKED,
		FROZEN,
		BLOCKED
	};
}
