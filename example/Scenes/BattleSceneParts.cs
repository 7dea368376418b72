using UnityEngine;

/// <summary>The battle's objects around the board: lanes, HUD, quests, battle bar.</summary>
public static class BattleSceneParts
{
	public static void Add()
	{
	}
}
