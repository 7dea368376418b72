using System;
using UnityEngine;

/// <summary>
/// A conquest level, made from LevelData (GameDataManager.levelData). boss is the boss mob's name
/// or null.
/// </summary>
public class LevelInfo : InfoBase
{
	public int level;
	public string boss;
	public string towerSpawnSide;
	public string battleLocation;
}
