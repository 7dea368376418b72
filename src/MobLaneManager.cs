using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battlefield beside the board: places the castle and the lane spawners on their sides,
/// spawns the level's waves, flies the missiles into the mobs, drops and collects loot, and ends
/// the level (victory once every wave is spawned and no mob is left, defeat at 0 tower HP).
/// </summary>
public class MobLaneManager : TOEMonoBehavior
{
	public static float FIRST_WAVE_DELAY = 3f;
	public static float MISSILE_SPEED = 20f;
	public static float RUNE_DAMAGE = 2f;

	public LaneSpawner[] SpawnerScripts;
	public Transform Castle;
	public GameObject MissilePrefab;
	public GameObject LootPrefab;

	private List<MobController> mobs = new List<MobController>();
	private List<MissileController> missiles = new List<MissileController>();
	private WaveData wave;
	private float waveTimer = FIRST_WAVE_DELAY;
	private bool fieldReady;

	public int waveNumber { get; private set; }
	public bool isLevelOver { get; private set; }
	/// <summary>+1 when the castle is on the left (missiles fly right), -1 when on the right.</summary>
	public float fireSign { get; private set; }

	public float castleX
	{
		get { return Castle.position.x; }
	}

	BattleLevel level
	{
		get { return BattleFieldLogic.instance.battleLevel; }
	}

	/// <summary>Live mobs, nearest to the castle first.</summary>
	public List<MobController> liveMobs
	{
		get
		{
			mobs.RemoveAll(m => m == null || !m.isAlive);
			mobs.Sort((a, b) => (fireSign * a.transform.position.x).CompareTo(fireSign * b.transform.position.x));
			return new List<MobController>(mobs);
		}
	}

	/// <summary>
	/// Done on the first frame, after the level rules had their setBattleLevel (InfinityTower may
	/// put the castle on the right): the castle and the spawners swap sides when the castle is not
	/// on the level's side.
	/// </summary>
	void setupField()
	{
		fieldReady = true;
		Vector3 c = Castle.position;
		float sx = SpawnerScripts[0].transform.position.x;
		if((level.castleLocation == CASTLE_LOCATION.RIGHT) == (c.x < sx))
		{
			Castle.position = new Vector3(sx, c.y, c.z);
			foreach(LaneSpawner ls in SpawnerScripts)
			{
				Vector3 p = ls.transform.position;
				ls.transform.position = new Vector3(c.x, p.y, p.z);
			}
		}
		fireSign = (Castle.position.x < SpawnerScripts[0].transform.position.x) ? 1f : -1f;
		// The achievement notices take the side away from the castle.
		AchievementScreenDisplay notices = FindObjectOfType(typeof(AchievementScreenDisplay)) as AchievementScreenDisplay;
		if(notices != null)
		{
			notices.setBattleFieldSide(level.castleLocation);
		}
	}

	void Update()
	{
		if(isGamePaused || isLevelOver || BattleFieldLogic.instance == null || level == null)
		{
			return;
		}
		if(!fieldReady)
		{
			setupField();
		}
		moveMissiles();
		if(level.towerHP <= 0)
		{
			endLevel(false);
			return;
		}
		waveTimer -= Time.deltaTime;
		if(wave == null)
		{
			if(waveTimer <= 0)
			{
				startWave();
			}
		}
		else if(!wave.isWaveMobSpawnDone())
		{
			if(waveTimer <= 0)
			{
				if(spawnMob(wave.getRandomMob()))
				{
					level.totalMobsSpawned++;
				}
				waveTimer = wave.getSpawnTimeRandom() * 0.001f;
			}
		}
		else if(liveMobs.Count == 0)
		{
			foreach(LevelLogicBase rule in BattleFieldLogic.instance.levelRules)
			{
				rule.WaveEnded(waveNumber);
			}
			if(waveNumber >= level.totalWaves)
			{
				endLevel(true);
			}
			else
			{
				startWave();
			}
		}
	}

	/// <summary>
	/// The level's mobs (those whose level range holds the level) unless a rule set others; a boss
	/// level's wave holds no other mobs: it ends when the boss dies.
	/// </summary>
	void startWave()
	{
		waveNumber++;
		if(level.levelMobs == null)
		{
			level.levelMobs = new List<MobInfo>();
			foreach(MobInfo mi in getGameData().mobData)
			{
				if(!mi.isBoss && mi.minLevel <= level.level && level.level <= mi.maxLevel)
				{
					level.levelMobs.Add(mi);
				}
			}
		}
		wave = new WaveData();
		wave.mobsToSpawn = level.levelMobs;
		bool hasMobs = level.levelMobs != null && level.levelMobs.Count > 0;
		wave.mobsLeftToSpawn = (level.hasBoss || !hasMobs) ? 0 : level.mobCountPerWave;
		waveTimer = 0;
		Debug.Log("Wave " + waveNumber + " of " + level.totalWaves + " started");
		foreach(LevelLogicBase rule in BattleFieldLogic.instance.levelRules)
		{
			rule.WaveStarted(waveNumber);
		}
	}

	/// <summary>
	/// A won level pays the rewards that its tower's popup lists (the infinity tower's too); every rule
	/// hears of the end once (InfinityTower records and saves its own run); a conquest level records the
	/// player's defeat or the highest level beaten, and saves.
	/// </summary>
	void endLevel(bool isVictory)
	{
		isLevelOver = true;
		Debug.Log("Level " + level.level + " ended: " + (isVictory ? "victory" : "defeat"));
		PlayerStats stats = getPlayerData().stats;
		if(isVictory)
		{
			getPlayerData().earnBattleRewards(level.levelInfo);
		}
		if(!BattleFieldLogic.instance.isInfinityTower)
		{
			if(!isVictory)
			{
				stats.addCount("defeats", 1);
			}
			else if(level.level > stats.getHighestLevelBeaten())
			{
				stats.addCount("levels", level.level - stats.getHighestLevelBeaten());
			}
			getGM().savePlayerData();
		}
		foreach(LevelLogicBase rule in BattleFieldLogic.instance.levelRules)
		{
			rule.LevelEnded(isVictory);
		}
		// The stats have changed: what they earn is noticed here, beside the castle.
		getPlayerData().achievements.CompareAchievementsToStats();
	}

	/// <summary>Spawns a copy of the mob at a random lane; false when it cannot. The caller counts it in totalMobsSpawned (the boss rules count theirs).</summary>
	public bool spawnMob(MobInfo mob)
	{
		if(mob == null || isLevelOver || SpawnerScripts == null || SpawnerScripts.Length == 0)
		{
			return false;
		}
		if(!fieldReady)
		{
			setupField();
		}
		GameObject go = SpawnerScripts[Random.Range(0, SpawnerScripts.Length)].spawn(mob);
		MobController mc = (go == null) ? null : go.GetComponent<MobController>();
		if(mc == null)
		{
			return false;
		}
		mc.init(mob.clone(), this);
		mobs.Add(mc);
		getPlayerData().bestiary.getBeast(mob.name, true).spawnCount++;
		return true;
	}

	public void damageTower(MobController mob)
	{
		int dmg = mob.mobInfo.damage;
		level.towerHP -= dmg;
		getPlayerData().bestiary.getBeast(mob.mobInfo.name, true).totalTowerDamage += dmg;
	}

	public void mobKilled(MobController mob, MOB_DAMAGE_TYPES how)
	{
		MobInfo info = mob.mobInfo;
		if(info.isBoss)
		{
			level.bossInPlay = false;
		}
		getPlayerData().bestiary.getBeast(info.name, true).beastKills++;
		BattleFieldLogic.instance.questAction(BATTLE_QUEST_ACTIONS.KILL, info, (int)how);

		int roll = Random.Range(0, 100);
		if(LootPrefab == null || roll >= 60 || (roll >= 50 && !info.canDropScroll))
		{
			return;
		}
		Vector3 pos = mob.transform.position;
		GameObject go = Instantiate(LootPrefab, new Vector3(pos.x, 1, pos.z), Quaternion.identity) as GameObject;
		LootController loot = go.GetComponent<LootController>();
		loot.lootType = (roll < 40) ? LOOT_TYPE.COIN_PILE : ((roll < 50) ? LOOT_TYPE.TREASURE_CHEST : LOOT_TYPE.SCROLL);
		loot.init(info, level.level);
		loot.lootClickedHandler = lootClicked;
	}

	/// <summary>Coins and chests add triads; a scroll goes into the mob's bestiary page.</summary>
	public void lootClicked(LootController loot)
	{
		PlayerInfo pi = getPlayerData();
		if(loot.lootType == LOOT_TYPE.SCROLL)
		{
			pi.bestiary.getBeast(loot.droppedByMob.name, true).scrollsFound += loot.lootQuantity;
		}
		else
		{
			pi.earnTriads(loot.lootQuantity);
		}
		BattleFieldLogic.instance.questAction(BATTLE_QUEST_ACTIONS.PICKUP_ITEM, loot.lootType.ToString().ToLower(), loot.lootQuantity);
		Destroy(loot.gameObject);
	}

	/// <summary>
	/// Fires a missile of the rune's element from the castle toward the mobs, doing RUNE_DAMAGE
	/// for each rune matched.
	/// </summary>
	public void launchMissile(string rune, int runeCount)
	{
		if(MissilePrefab == null || isLevelOver)
		{
			return;
		}
		if(!fieldReady)
		{
			setupField();
		}
		GameObject go = Instantiate(MissilePrefab, Castle.position, Quaternion.identity) as GameObject;
		MissileController mc = go.GetComponent<MissileController>();
		FireData fd = new FireData();
		fd.tileval = rune;
		fd.missileDamage = runeCount * RUNE_DAMAGE;
		mc.fireData = fd;
		mc.StartLaunch(fireSign > 0 ? FIRE_DIRECTION.RIGHT : FIRE_DIRECTION.LEFT, MISSILE_SPEED);
		missiles.Add(mc);
	}

	/// <summary>A missile hits the first live mob it has reached.</summary>
	void moveMissiles()
	{
		missiles.RemoveAll(m => m == null);
		if(missiles.Count == 0)
		{
			return;
		}
		// Taken once a frame; a mob that an earlier missile of this frame killed is passed over.
		List<MobController> targets = liveMobs;
		foreach(MissileController m in missiles.ToArray())
		{
			foreach(MobController mob in targets)
			{
				if(mob.isAlive && fireSign * (m.transform.position.x - mob.transform.position.x) >= 0)
				{
					mob.takeDamage(m.fireData.missileDamage, MOB_DAMAGE_TYPES.MISSILE, m.fireData.tileval);
					m.MissileHit();
					missiles.Remove(m);
					Destroy(m.gameObject);
					break;
				}
			}
		}
	}
}
