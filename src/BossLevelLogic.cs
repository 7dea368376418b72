using UnityEngine;

/// <summary>
/// Spawns the level's boss once, two seconds after start.
/// </summary>
public class BossLevelLogic : LevelLogicBase
{	// needs to spawn a boss right away on these maps
	private float timeToSpawn = 2;
	// Use this for initialization
	void Start () {
		Invoke("SpawnIt", timeToSpawn);
	}
	
	void SpawnIt(){
		string bossName = battleLevel.levelInfo.boss;
		MobLaneManager laneMan = BattleFieldLogic.instance.LaneManager;
		// Flags and counters are set before the spawn call, so they stay set even if spawning
		// fails.
		battleLevel.hasBoss = true;
		battleLevel.totalMobsSpawned++;
		battleLevel.bossInPlay = true;
		
		MobInfo bossInfo = getGameData().GetMobInfo(bossName);
		battleLevel.bossInfo = bossInfo;
		
		// don't just insert the boss.. spawn it
		battleLevel.totalWaves = 1;
		if(!laneMan.spawnMob(bossInfo)){
			Debug.Log("Boss spawn was unsuccessful");
		}
	}
}
