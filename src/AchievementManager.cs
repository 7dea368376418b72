using System;
using System.Collections.Generic;
using UnityEngine;
using Steam;

/// <summary>
/// The player's achievements: which are earned, which are new since the list was last viewed,
/// and the progress of the rest, counted from the player's stats.
/// </summary>
[Serializable]
public class AchievementManager
{
	public List<PlayerAchievement> earned = new List<PlayerAchievement>();
	public List<PlayerAchievement> achievedSinceLastPoll = new List<PlayerAchievement>();
	/// <summary>Earned entries from this index on are new (not yet seen in the list).</summary>
	public int lastViewCount;
	public string culture;
	[NonSerialized]
	private Dictionary<string, int> conquestCache;
	[NonSerialized]
	private PlayerInfo player;

	public void setPlayer(PlayerInfo owner)
	{
		player = owner;
	}

	public void refreshConquestCache(object totals)
	{
		conquestCache = totals as Dictionary<string, int>;
	}

	public bool hasAchievement(string name)
	{
		return earned.Exists(a => a.name == name);
	}

	/// <summary>{current, total}; current is capped at total.</summary>
	public int[] achievementProgress(string name)
	{
		AchievementInfo info = GameDataManager.Instance().achievementManager.getByName(name);
		int current = hasAchievement(name) ? info.amount : Math.Min(statValue(info.stat), info.amount);
		return new int[] { current, info.amount };
	}

	public bool isAchievementNew(string name)
	{
		return earned.FindIndex(a => a.name == name) >= lastViewCount;
	}

	public void updateLastAchievementView()
	{
		lastViewCount = earned.Count;
	}

	/// <summary>Achievements counting "culture_&lt;name&gt;" are reached by the city's locked culture.</summary>
	public void cultureSet(string lockedCulture)
	{
		culture = lockedCulture;
	}

	/// <summary>Awards every achievement whose stat has reached its amount.</summary>
	public void CompareAchievementsToStats()
	{
		refreshConquestCache(player.stats.getConquestTotals());
		bool awarded = true;
		// Repeats so that an award counted by "achievements" (Over-Achiever) follows at once.
		while (awarded)
		{
			awarded = false;
			foreach (AchievementInfo info in GameDataManager.Instance().achievementData)
			{
				if (!hasAchievement(info.name) && statValue(info.stat) >= info.amount)
				{
					PlayerAchievement pa = new PlayerAchievement(info.name);
					earned.Add(pa);
					achievedSinceLastPoll.Add(pa);
					awarded = true;
				}
			}
		}
	}

	private int statValue(string stat)
	{
		if (stat == "achievements") return earned.Count;
		if (stat != null && stat.StartsWith("culture_")) return stat == "culture_" + culture ? 1 : 0;
		if (conquestCache != null && conquestCache.ContainsKey(stat)) return conquestCache[stat];
		if (player == null) return 0;
		if (stat == "population") return player.cityPopulation;
		if (stat == "triads") return player.totalTriads;
		if (stat == "troops") return player.getTotalTroops();
		if (stat == "beasts") return player.bestiary.beastCount();
		if (stat == "infinity") return player.infinityLevel;
		return 0;
	}

	/// <summary>Unlocks the achievement on Steam when connected; here it never is.</summary>
	public void CheckSteamAchievement(AchievementInfo info, string title, bool b)
	{
		string name = info != null ? info.name : title;
		if (!SteamPlatform.IsConnected)
		{
			Debug.Log("Steam not connected; achievement not sent: " + name);
			return;
		}
		SteamPlatform.UnlockAchievement(name);
	}

	/// <summary>Sends every earned achievement to Steam; false (retry later) when not connected.</summary>
	public bool SyncSteamAchievements()
	{
		if (!SteamPlatform.IsConnected)
		{
			Debug.Log("Steam not connected; achievements not synced.");
			return false;
		}
		foreach (PlayerAchievement pa in earned)
		{
			SteamPlatform.UnlockAchievement(pa.name);
		}
		return true;
	}
}
