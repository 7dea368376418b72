/// <summary>Gear "Bomb": blasts every mob on the field.</summary>
public class bombBattleScript : BattleScript
{
	public static float DAMAGE = 5f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.GEAR, true);
	}
}
