/// <summary>Gear "Spike Trap": wounds every mob on the field.</summary>
public class spiketrapBattleScript : BattleScript
{
	public static float DAMAGE = 2f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.GEAR, null, false, true);
	}
}
