/// <summary>
/// Damage sources for mobs with fixed integer ids, where NONE is zero.
/// </summary>
public enum MOB_DAMAGE_TYPES
{
	NONE			= 0,
	MISSILE			= 1,
	GEAR			= 2,
	AFFLICTION		= 3,
	TROOP			= 4
}
