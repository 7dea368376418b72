using System;
using UnityEngine;

/// <summary>
/// An achievement from the achievements sheet: name, category, description, the stat it counts,
/// the amount to reach, and whether it is listed before it is earned (1/0).
/// </summary>
public class AchievementInfo : InfoBase
{
	public string category;
	public string stat;
	public bool showIncomplete;
	public int amount;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0)
			name = val;
		else if (ndx == 1)
			category = val;
		else if (ndx == 2)
			description = val;
		else if (ndx == 3)
			stat = val;
	}

	public override void setNumber(int ndx, double val)
	{
		if (ndx == 4)
			amount = (int)val;
		else if (ndx == 5)
			showIncomplete = val == 1;
	}
}
