using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's battle counts, by name: "levels" (highest conquest level beaten), "runes",
/// "defeats", "towers" (Infinity Tower floors won).
/// </summary>
[Serializable]
public class PlayerStats
{
	public Dictionary<string, int> counts = new Dictionary<string, int>();

	public int getCount(string stat)
	{
		return counts.ContainsKey(stat) ? counts[stat] : 0;
	}

	public void addCount(string stat, int amount)
	{
		counts[stat] = getCount(stat) + amount;
	}

	/// <summary>A copy of the counts, for AchievementManager.refreshConquestCache.</summary>
	public object getConquestTotals()
	{
		return new Dictionary<string, int>(counts);
	}

	public int getHighestLevelBeaten()
	{
		return getCount("levels");
	}
}
