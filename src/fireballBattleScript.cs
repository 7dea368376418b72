/// <summary>Spell "Fire Ball": burns the mobs in the lead mob's lane (fire-resistant ones excepted).</summary>
public class fireballBattleScript : BattleScript
{
	public static float DAMAGE = 5f;

	protected override bool useItem(ItemInfo item)
	{
		return damageMobs(DAMAGE, MOB_DAMAGE_TYPES.MISSILE, "fire", true, false);
	}
}
