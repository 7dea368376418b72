/// <summary>Spell "Heal": gives the tower back some HP.</summary>
public class healBattleScript : BattleScript
{
	public static int AMOUNT = 10;

	protected override bool useItem(ItemInfo item)
	{
		return BattleFieldLogic.instance.healTower(AMOUNT, HEAL_TYPE.SPELL);
	}
}
