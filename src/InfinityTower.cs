/*
 * Sets up and runs an endless tower level whose difficulty follows the player's infinityLevel.
 * setBattleLevel reads that level and sets tower HP, sides, layout, location and wave sizes. Start
 * builds the mob and boss pools, raising HP on high levels. One second later it either hands the
 * mob pool to the battle level or spawns one random boss. LevelEnded reports the result to the
 * player data and saves it once.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinityTower : LevelLogicBase 
{
	private List<MobInfo> mobsToSpawn;
	private List<MobInfo> bossesToSpawn;
	private int infinityLevel;
	private bool bossLevel = true;
	private bool levelOver = false;
	private static int TOWER_HP_BASE = 124;
	private static int BOSS_EVERY_XTH = 10;
	private static int MOB_HP_INC_LVL = 8;
	
	public override void setBattleLevel(BattleLevel lvl)
	{
		base.setBattleLevel(lvl);
		infinityLevel = getPlayerData().infinityLevel;
		BattleLevel bl = battleLevel;
		// Tower HP grows by one per level, e.g. level 7 gives 124 + 7 = 131.
		bl.towerHP = TOWER_HP_BASE + infinityLevel;
		bl.towerHPMax = bl.towerHP;
		// Every tenth level is a boss level, and level 0 counts as one too, since 0 % 10 == 0.
		bossLevel = (infinityLevel % BOSS_EVERY_XTH == 0);
		bl.levelInfo.towerSpawnSide = "left";
		bl.setTowerSide("left");
		bl.mobSpawnSides = MOB_SPAWN_SIDE.RIGHT;
		// Range(0,100) gives 0 to 99, so the sides swap with even odds.
		int rndBlSide = UnityEngine.Random.Range(0, 100);
		if(rndBlSide < 50)
		{
			bl.levelInfo.towerSpawnSide = "right";
			bl.setTowerSide("right");
			bl.mobSpawnSides = MOB_SPAWN_SIDE.LEFT;
		}
		
		bl.boardLayoutName = getPlayerData().getScoutReportData().selectedTower;
		
		rndBlSide = UnityEngine.Random.Range(0, 4);
		string[] battleGrounds = new string[]{"katayv", "mitralon", "taraekhet", "akanee"};
		bl.levelInfo.battleLocation = battleGrounds[rndBlSide];
		
		if(bossLevel == false)
		{
			// number of waves and mobs
			bl.totalWaves = 3;
			// Mobs per wave are 10 times the level clamped to 1..8, e.g. level 0 gives 10 and
			// level 12 gives 80.
			int cnt = infinityLevel;
			if(cnt < 1)
			{
				cnt = 1;
			}
			
			if(cnt > 8)
			{
				cnt = 8;
			}
			bl.mobCountPerWave = cnt * 10;
		}
	}
	
	void Start () 
	{
		BattleLevel bl = battleLevel;
		mobsToSpawn = new List<MobInfo>();
		bossesToSpawn = new List<MobInfo>();
		MobInfo[] mobs = getGameData().mobData;
		for(int i = 0; i < mobs.Length; ++i)
		{
			MobInfo inf = mobs[i].clone();
			// Past level 8, each mob gains one max HP per extra level, e.g. level 15 adds 7.
			if(infinityLevel > MOB_HP_INC_LVL)
			{
				inf.maxHP = inf.maxHP + (infinityLevel - MOB_HP_INC_LVL);
			}
			
			if(inf.isBoss == false)
			{
				if(inf.maxLevel != 50 || inf.maxLevel != 50)
				{
					mobsToSpawn.Add(inf);
				}
			}
			else
			{
				bossesToSpawn.Add(inf);
			}
		}
		
		Invoke("spawnMobs", 1);
	}
	
	void spawnMobs()
	{
		BattleLevel bl = battleLevel;
		int pInfLevel = getPlayerData().infinityLevel;
		if(bossLevel == false)
		{
			bl.levelMobs = mobsToSpawn;
		}
		else
		{
			int rndBossIndx = UnityEngine.Random.Range(0, bossesToSpawn.Count); 
			spawnBossInGame(bossesToSpawn[rndBossIndx]);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public override void LevelEnded(bool isVictory)
	{
		// This guard records and saves the result only once, even if the level end is reported
		// again.
		if(levelOver)
		{
			return;
		}
		
		levelOver = true;
		getPlayerData().infinityTowerOver(isVictory);
		Debug.Log("Player Inifinity LEvel: "+getPlayerData().infinityLevel.ToString());
		getGM().savePlayerData();
	}
	
	public void spawnBossInGame(MobInfo inf)
	{
		MobLaneManager laneMan = BattleFieldLogic.instance.LaneManager;
		battleLevel.totalWaves = 1;
		battleLevel.totalMobsSpawned++;
		battleLevel.bossInPlay = true;
		battleLevel.hasBoss = true;
		
		if(!laneMan.spawnMob(inf)){
			Debug.Log("Boss spawn was unsuccessful");
		}
	}
}
