using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The level being fought: its row of LevelData and its board layout.</summary>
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
	
	/// <summary>Level 1 to 55 of LevelData; its "map" names the board layout.</summary>
	public BattleLevel(int lvl)
	{
		Boo.Lang.Hash row = (Boo.Lang.Hash)new LevelData().LEVELS[lvl - 1];
		level = lvl;
		// A copy of the game data's level, so what a level rule changes (InfinityTower's sides)
		// stays with this battle.
		LevelInfo info = GameDataManager.Instance().getLevelInfo(lvl);
		levelInfo = new LevelInfo();
		levelInfo.level = lvl;
		levelInfo.name = info.name;
		levelInfo.boss = info.boss;
		levelInfo.battleLocation = info.battleLocation;
		boardLayoutName = (string)row["map"];
		// The tower, the waves and the castle side
		towerHP = (int)row["towerhp"];
		towerHPMax = towerHP;
		totalWaves = (int)row["waves"];
		mobCountPerWave = (int)row["mobcount"];
		levelInfo.towerSpawnSide = info.towerSpawnSide;
		setTowerSide(levelInfo.towerSpawnSide);
	}
	
	/// <summary>
	/// Sets gameBoardLayout from the row of Data/boardlayouts named boardLayoutName (columns name,
	/// width, height, regions as "x,y,w,h" separated by spaces; no regions means the whole board).
	/// </summary>
	public void loadBoardLayout()
	{
		foreach(ArrayList cells in GameDataManager.loadSheet("boardlayouts"))
		{
			if(cells[0] as string != boardLayoutName)
			{
				continue;
			}
			gameBoardLayout = new Match3BoardLayout();
			gameBoardLayout.boardWidth = (int)(double)cells[1];
			gameBoardLayout.boardHeight = (int)(double)cells[2];
			string regions = (cells.Count > 3) ? cells[3] as string : null;
			if(regions != null && regions.Trim() != "")
			{
				string[] rects = regions.Trim().Split(' ');
				gameBoardLayout.regions = new Rect[rects.Length];
				for(int i = 0; i < rects.Length; ++i)
				{
					string[] v = rects[i].Split(',');
					gameBoardLayout.regions[i] = new Rect(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
				}
			}
			return;
		}
		throw new ArgumentException("No board layout named " + boardLayoutName);
	}
	
	/// <summary>The castle on "left" or "right"; the mobs come from the other side.</summary>
	public void setTowerSide(string side)
	{
		castleLocation = (side == "right") ? CASTLE_LOCATION.RIGHT : CASTLE_LOCATION.LEFT;
		mobSpawnSides = (side == "right") ? MOB_SPAWN_SIDE.LEFT : MOB_SPAWN_SIDE.RIGHT;
	}
}
