using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo
{
	public bool completedAchievesTop;
	public AchievementManager achievements;
	public PlayerStats stats;
	public string cityName;
	public InventoryManager inventory;
	public BeastManager bestiary;
	public int triadsOwned;
	public int totalTriads;
	public int foodOwned;
	public int oreOwned;
	public int woodOwned;
	public int cityPopulation;
	public PolicyManager policies;
	public GameDataManager gameDataManager;
	public string dataFilename;
	public int infinityLevel;
	public InfinityTowerData infinityTowerData;
	public float goldDropBonus;
	public BuildingInfo TownHall;
	public bool hasViewedTutorial(string name) { throw new NotImplementedException(); }
	public void setTutorialViewed(string name) { throw new NotImplementedException(); }
	public bool canPlayerLevelUpBuilding(BuildingTypes type) { throw new NotImplementedException(); }
	public void upgradeBuilding(BuildingTypes type) { throw new NotImplementedException(); }
	public void cleanUp() { throw new NotImplementedException(); }
	public void updateAfterLoad() { throw new NotImplementedException(); }
	public void reset(bool b) { throw new NotImplementedException(); }
	public void timeTick() { throw new NotImplementedException(); }
	public void infinityTowerOver(bool isVictory) { throw new NotImplementedException(); }
	public InfinityTowerData getScoutReportData() { throw new NotImplementedException(); }
	public int getTroopCount(string name) { throw new NotImplementedException(); }
	public int getGearCount(string name) { throw new NotImplementedException(); }
	public int getWorkerCount(string name) { throw new NotImplementedException(); }
	public BuildingInfo getBuilding(BuildingTypes type) { throw new NotImplementedException(); }
	public void addGearRecipe(string name) { throw new NotImplementedException(); }
	public void addGearItem(string name, int count) { throw new NotImplementedException(); }
	public void addSpellRecipe(string name) { throw new NotImplementedException(); }
	public void addTroops(string name, int count) { throw new NotImplementedException(); }
	public string[] getSceneTutorial(string level) { throw new NotImplementedException(); }
	public List<string> getBattleRewardsInfo(LevelInfo lvl, object x) { throw new NotImplementedException(); }
	public bool hasPlayerResearchedGearRecipe(string name) { throw new NotImplementedException(); }
	public int getArmoryInventoryAllowed(string name) { throw new NotImplementedException(); }
	public bool doesPlayerKnowGearRecipe(string name) { throw new NotImplementedException(); }
}
