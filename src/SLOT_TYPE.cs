/// <summary>
/// Slot kinds for gear, spells or troops, with NONE as zero.
/// </summary>
public enum SLOT_TYPE
{
	NONE=0,
	GEAR,
	SPELL,
	TROOP
}
