using System;
using UnityEngine;

/// <summary>
/// A battle quest row of Data/quests: name, description, level, quest class, its init string,
/// time limit in seconds (0: none), reward resource and amount.
/// </summary>
public class BattleQuestInfo : InfoBase
{
	public int level;
	public string questClass;
	public string questParams;
	public float timeLimit;
	public string rewardResource = string.Empty;
	public int rewardAmount;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0) name = val;
		else if (ndx == 1) description = val;
		else if (ndx == 3) questClass = val;
		else if (ndx == 4) questParams = val;
		else if (ndx == 6) rewardResource = val;
	}

	public override void setNumber(int ndx, double val)
	{
		if (ndx == 2) level = (int)val;
		else if (ndx == 4) questParams = val.ToString();
		else if (ndx == 5) timeLimit = (float)val;
		else if (ndx == 7) rewardAmount = (int)val;
	}
}
