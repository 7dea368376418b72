using System;
using UnityEngine;

public class MobBestiaryData
{
	public int spawnCount;
	public int beastKills;
	public int scrollsFound;
	public int totalTowerDamage;
}
