/// <summary>Spell "Fire Ball": a fire missile from the tower.</summary>
public class fireballBattleScript : BattleScript
{
	public static float DAMAGE = 5f;

	protected override bool useItem(ItemInfo item)
	{
		lanes.launchMissile("fire", DAMAGE);
		return true;
	}
}
