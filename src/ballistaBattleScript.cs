/// <summary>Gear "Ballista": a heavy bolt through the lead mob's lane.</summary>
public class ballistaBattleScript : BattleScript
{
	public static float DAMAGE = 5f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.GEAR, null, true, false);
	}
}
