/// <summary>Gear "Catapult": flings a stone at the lead mob.</summary>
public class catapultBattleScript : BattleScript
{
	public static float DAMAGE = 4f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.GEAR, null, false, false);
	}
}
