using UnityEngine;

public static class BattleScene
{
	public static void Build(int level, bool infinity)
	{
		BattleSceneParts.Add();
	}
}
