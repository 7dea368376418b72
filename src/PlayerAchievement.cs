using System;
using UnityEngine;

/// <summary>
/// An achievement the player has earned.
/// </summary>
[Serializable]
public class PlayerAchievement
{
	public string name;

	public PlayerAchievement(string achievementName)
	{
		name = achievementName;
	}
}
