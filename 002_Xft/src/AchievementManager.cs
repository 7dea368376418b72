using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager
{
	public List<PlayerAchievement> achievedSinceLastPoll;
	public void refreshConquestCache(object totals) { throw new NotImplementedException(); }
	public bool hasAchievement(string name) { throw new NotImplementedException(); }
	public int[] achievementProgress(string name) { throw new NotImplementedException(); }
	public bool isAchievementNew(string name) { throw new NotImplementedException(); }
	public void CheckSteamAchievement(AchievementInfo info, string title, bool b) { throw new NotImplementedException(); }
	public void cultureSet(string culture) { throw new NotImplementedException(); }
	public void CompareAchievementsToStats() { throw new NotImplementedException(); }
	public bool SyncSteamAchievements() { throw new NotImplementedException(); }
	public void updateLastAchievementView() { throw new NotImplementedException(); }
}
