using System;
using UnityEngine;

/// <summary>
/// The player's counts for one mob, shown in the bestiary.
/// </summary>
[Serializable]
public class MobBestiaryData
{
	public int spawnCount;
	public int beastKills;
	public int scrollsFound;
	public int totalTowerDamage;
}
