/// <summary>
/// Spawn sides use separate bit values, so they could be OR-ed together.
/// </summary>
public enum MOB_SPAWN_SIDE
{
	NONE		= 0,
	LEFT		= 1,
	RIGHT		= 2,
	TOP			= 4,
	BOTTOM		= 8,
}
