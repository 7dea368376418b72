using System;
using UnityEngine;

public class LevelInfo : InfoBase
{
	public int level;
	public string boss;
	public string towerSpawnSide;
	public string battleLocation;
}
