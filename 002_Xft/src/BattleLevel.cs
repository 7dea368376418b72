using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleLevel
{
	public Match3BoardLayout gameBoardLayout;
	public int level;
	public LevelInfo levelInfo;
	public bool hasBoss;
	public int totalMobsSpawned;
	public bool bossInPlay;
	public MobInfo bossInfo;
	public int totalWaves;
	public int towerHP;
	public int towerHPMax;
	public MOB_SPAWN_SIDE mobSpawnSides;
	public string boardLayoutName;
	public int mobCountPerWave;
	public List<MobInfo> levelMobs;
	public CASTLE_LOCATION castleLocation;
	public void setTowerSide(string side) { throw new NotImplementedException(); }
}
