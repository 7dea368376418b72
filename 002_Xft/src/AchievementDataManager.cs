using System;
using UnityEngine;

public class AchievementDataManager
{
	public AchievementInfo getByName(string name) { throw new NotImplementedException(); }
}
