using System;
using UnityEngine;

public class AchievementInfo : InfoBase
{
	public string category;
	public bool showIncomplete;
	public int amount;
}
