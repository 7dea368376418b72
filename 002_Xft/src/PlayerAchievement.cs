using System;
using UnityEngine;

public class PlayerAchievement
{
	public string name;
}
