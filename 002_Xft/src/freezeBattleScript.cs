/// <summary>Spell "Freeze": stops every mob for a few seconds.</summary>
public class freezeBattleScript : BattleScript
{
	public static float SECONDS = 3f;

	protected override bool useItem(ItemInfo item)
	{
		foreach(MobController mob in lanes.liveMobs)
		{
			mob.stop(SECONDS);
		}
		return lanes.liveMobs.Count > 0;
	}
}
