using System;
using UnityEngine;

public class GameDataManager
{
	public static GameDataManager Instance() { throw new NotImplementedException(); }
	public AchievementDataManager achievementManager;   // type not named at the use site
	public AchievementInfo[] achievementData;
	public MobInfo[] mobData;
	public GearInfo[] gearData;
	public SpellInfo[] spellData;
	public TroopInfo[] troopData;
	public WorkerInfo[] workerData;
	public CitizenDataManager citizenDataManager;
	public MobInfo GetMobInfo(string name) { throw new NotImplementedException(); }
	public GlobalData loadSystemData() { throw new NotImplementedException(); }
	public void saveSystemData(GlobalData gd) { throw new NotImplementedException(); }
	public PlayerInfo loadPlayerData(string fname) { throw new NotImplementedException(); }
	public void savePlayerData(PlayerInfo pd) { throw new NotImplementedException(); }
	public void deletePlayerData(PlayerInfo pd) { throw new NotImplementedException(); }
}
