using System;
using UnityEngine;

/// <summary>
/// Looks achievements up by name in the achievements sheet.
/// </summary>
public class AchievementDataManager
{
	private AchievementInfo[] data;

	public AchievementDataManager(AchievementInfo[] achievements)
	{
		data = achievements;
	}

	public AchievementInfo getByName(string name)
	{
		foreach (AchievementInfo info in data)
		{
			if (info.name == name) return info;
		}
		return null;
	}
}
