using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A battle quest from the quests sheet: name, description, quest class (a BattleQuestBase
/// subclass), the string its initFromString reads, time limit (seconds) and reward (triads).
/// </summary>
public class BattleQuestInfo : InfoBase
{
	public string questClass;
	public string initString;
	public float timeLimit;
	public int reward;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0)
			name = val;
		else if (ndx == 1)
			description = val;
		else if (ndx == 2)
			questClass = val;
		else if (ndx == 3)
			initString = val;
	}

	public override void setNumber(int ndx, double val)
	{
		// A plain count such as "5" reads as a number, but initFromString wants its text.
		if (ndx == 3)
			initString = val.ToString(CultureInfo.InvariantCulture);
		else if (ndx == 4)
			timeLimit = (float)val;
		else if (ndx == 5)
			reward = (int)val;
	}
}
