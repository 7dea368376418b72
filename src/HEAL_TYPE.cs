/// <summary>
/// Marks the source of a heal as a rune, troop or spell.
/// </summary>
public enum HEAL_TYPE
{
	RUNE,
	TROOP,
	SPELL
}
