/// <summary>Gear "Throwing Axe": hits the mob nearest the castle.</summary>
public class throwingaxeBattleScript : BattleScript
{
	public static float DAMAGE = 3f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.GEAR, false);
	}
}
