using System.Collections.Generic;

/// <summary>Spell "Freeze": stops every mob for a few seconds.</summary>
public class freezeBattleScript : BattleScript
{
	public static float SECONDS = 3f;

	protected override bool useItem(ItemInfo item)
	{
		List<MobController> mobs = lanes.liveMobs;
		foreach(MobController mob in mobs)
		{
			mob.stop(SECONDS);
		}
		return mobs.Count > 0;
	}
}
