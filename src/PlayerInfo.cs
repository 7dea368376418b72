using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// One city: its resources, buildings, units, recipes, battle bar, achievements, bestiary,
/// policies and progress. Saved as a "pf_" file by GameDataManager.
/// </summary>
[Serializable]
public class PlayerInfo : SaveableData
{
	const int START_TRIADS = 100;
	const int START_FOOD = 20;
	const int START_WOOD = 20;
	const int START_POPULATION = 10;
	const int FOOD_CAP_BASE = 100;
	const int FOOD_CAP_PER_GRANARY_LEVEL = 200;
	const int ARMORY_STORAGE_PER_LEVEL = 5;

	/// <summary>Scene name to {title, tutorial name}; each is shown once.</summary>
	static readonly Dictionary<string, string[]> SCENE_TUTORIALS = new Dictionary<string, string[]> {
		{ Strings.SCENE_CITY, new string[] { "Your City", "HomeCity" } },
		{ Strings.SCENE_CONQUEST, new string[] { "The Conquest Map", "ConquestMap" } },
		{ Strings.SCENE_BATTLE, new string[] { "Defend the Tower", "Battle" } },
		{ Strings.SCENE_BESTIARY, new string[] { "The Bestiary", "Bestiary" } } };
	/// <summary>The city's next tutorial, once a policy is asked (after a won battle); the policy notice follows its Close.</summary>
	static readonly string[] POLICY_TUTORIAL = { "Policies", "Policies" };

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
	public string dataFilename;
	public int infinityLevel;
	public InfinityTowerData infinityTowerData;
	public float goldDropBonus;
	public List<BuildingInfo> buildings;
	public Dictionary<string, int> troops;
	public Dictionary<string, int> gearItems;
	public Dictionary<string, int> workers;
	public List<string> knownGearRecipes;
	public List<ResearchedItem> researchedItems;
	public List<string> tutorialsViewed;

	public GameDataManager gameDataManager { get; set; }

	public BuildingInfo TownHall
	{
		get { return getBuilding(BuildingTypes.TOWN_HALL); }
	}

	public PlayerInfo()
	{
		reset(false);
	}

	protected PlayerInfo(SerializationInfo initData, StreamingContext streamContext) : base(initData, streamContext)
	{
		GlobalData.readFields(this, initData);
	}

	/// <summary>A fresh city: starting resources, the Town Hall at level 1 and nothing else built.</summary>
	public void reset(bool keepName)
	{
		if (!keepName)
		{
			cityName = null;
		}
		dataFilename = null;
		completedAchievesTop = false;
		achievements = new AchievementManager();
		stats = new PlayerStats();
		inventory = new InventoryManager();
		bestiary = new BeastManager();
		policies = new PolicyManager();
		triadsOwned = totalTriads = START_TRIADS;
		foodOwned = START_FOOD;
		woodOwned = START_WOOD;
		oreOwned = 0;
		cityPopulation = START_POPULATION;
		infinityLevel = 1;
		infinityTowerData = null;
		goldDropBonus = 1;
		buildings = new List<BuildingInfo>();
		troops = new Dictionary<string, int>();
		gearItems = new Dictionary<string, int>();
		workers = new Dictionary<string, int>();
		knownGearRecipes = new List<string>();
		researchedItems = new List<ResearchedItem>();
		tutorialsViewed = new List<string>();
		updateAfterLoad();
		TownHall.buildingLevel = 1;
	}

	/// <summary>Links the managers back to this city and adds any building an older save lacks.</summary>
	public void updateAfterLoad()
	{
		foreach (BuildingTypes type in Enum.GetValues(typeof(BuildingTypes)))
		{
			if (type != BuildingTypes.NONE && getBuilding(type) == null)
			{
				buildings.Add(new BuildingInfo(type));
			}
		}
		achievements.setPlayer(this);
		policies.setPlayer(this);
	}

	/// <summary>Lets go of the game data and the managers' links before the city is replaced.</summary>
	public void cleanUp()
	{
		achievements.setPlayer(null);
		policies.setPlayer(null);
		gameDataManager = null;
	}

	// BUILDINGS //

	public BuildingInfo getBuilding(BuildingTypes type)
	{
		return buildings.Find(b => b.buildingType == type);
	}

	/// <summary>True below level 5 when the triads, wood and ore of the next level are owned and the population reached.</summary>
	public bool canPlayerLevelUpBuilding(BuildingTypes type)
	{
		BuildingInfo building = getBuilding(type);
		if (building == null || building.buildingLevel >= BuildingInfo.MAX_LEVEL)
		{
			return false;
		}
		BuildingUpgradeCosts costs = building.getUpgradeCosts();
		return costs != null && triadsOwned >= costs.coins && woodOwned >= costs.wood
			&& oreOwned >= costs.ore && cityPopulation >= costs.population;
	}

	/// <summary>Pays the triads, wood and ore of the next level and raises the building one level.</summary>
	public void upgradeBuilding(BuildingTypes type)
	{
		if (!canPlayerLevelUpBuilding(type))
		{
			Debug.Log("Cannot upgrade " + type);
			return;
		}
		BuildingInfo building = getBuilding(type);
		BuildingUpgradeCosts costs = building.getUpgradeCosts();
		triadsOwned -= costs.coins;
		woodOwned -= costs.wood;
		oreOwned -= costs.ore;
		building.buildingLevel++;
	}

	/// <summary>
	/// One second of the city: each built Farm, Lumber Mill and Foundry produces its level times
	/// one plus its workers; stored food is capped by the Granary's level.
	/// </summary>
	public void timeTick()
	{
		foodOwned += production(BuildingTypes.FARM, Strings.WORKER_FARM);
		woodOwned += production(BuildingTypes.LUMBER_MILL, Strings.WORKER_LUMBERMILL);
		oreOwned += production(BuildingTypes.FOUNDRY, Strings.WORKER_FOUNDARY);
		int foodCap = FOOD_CAP_BASE + FOOD_CAP_PER_GRANARY_LEVEL * getBuilding(BuildingTypes.GRANARY).buildingLevel;
		if (foodOwned > foodCap)
		{
			foodOwned = foodCap;
		}
	}

	private int production(BuildingTypes type, string worker)
	{
		return getBuilding(type).buildingLevel * (1 + getWorkerCount(worker));
	}

	// UNITS AND RECIPES //

	private static int countOf(Dictionary<string, int> counts, string name)
	{
		return counts.ContainsKey(name) ? counts[name] : 0;
	}

	public int getTroopCount(string name)
	{
		return countOf(troops, name);
	}

	public int getTotalTroops()
	{
		int total = 0;
		foreach (int n in troops.Values) total += n;
		return total;
	}

	public int getGearCount(string name)
	{
		return countOf(gearItems, name);
	}

	public int getWorkerCount(string name)
	{
		return countOf(workers, name);
	}

	public void addTroops(string name, int count)
	{
		troops[name] = getTroopCount(name) + count;
	}

	public void addGearItem(string name, int count)
	{
		gearItems[name] = getGearCount(name) + count;
	}

	/// <summary>A granted gear recipe is both found and researched.</summary>
	public void addGearRecipe(string name)
	{
		if (!knownGearRecipes.Contains(name)) knownGearRecipes.Add(name);
		addResearched(name, SLOT_TYPE.GEAR);
	}

	public void addSpellRecipe(string name)
	{
		addResearched(name, SLOT_TYPE.SPELL);
	}

	private void addResearched(string name, SLOT_TYPE type)
	{
		if (hasResearched(name, type)) return;
		ResearchedItem item = new ResearchedItem();
		item.itemName = name;
		item.type = (int)type;
		researchedItems.Add(item);
	}

	private bool hasResearched(string name, SLOT_TYPE type)
	{
		return researchedItems.Exists(r => r.itemName == name && r.type == (int)type);
	}

	public bool doesPlayerKnowGearRecipe(string name)
	{
		return knownGearRecipes.Contains(name);
	}

	public bool hasPlayerResearchedGearRecipe(string name)
	{
		return hasResearched(name, SLOT_TYPE.GEAR);
	}

	/// <summary>How many more of a gear item the Armory can store: 5 a level, less those owned.</summary>
	public int getArmoryInventoryAllowed(string name)
	{
		return getBuilding(BuildingTypes.ARMORY).buildingLevel * ARMORY_STORAGE_PER_LEVEL - getGearCount(name);
	}

	// TUTORIALS //

	public bool hasViewedTutorial(string name)
	{
		return tutorialsViewed.Contains(name);
	}

	public void setTutorialViewed(string name)
	{
		if (!tutorialsViewed.Contains(name)) tutorialsViewed.Add(name);
	}

	/// <summary>{title, tutorial name} of the scene's tutorial the first time it is asked for (then marked seen); else null.</summary>
	public string[] getSceneTutorial(string level)
	{
		if (level == null || !SCENE_TUTORIALS.ContainsKey(level)) return null;
		string[] tutorial = SCENE_TUTORIALS[level];
		if (level == Strings.SCENE_CITY && hasViewedTutorial(tutorial[1]) && policies.unansweredPolicyCount() > 0) tutorial = POLICY_TUTORIAL;
		if (hasViewedTutorial(tutorial[1])) return null;
		setTutorialViewed(tutorial[1]);
		return new string[] { tutorial[0], tutorial[1] };
	}

	// BATTLES //

	/// <summary>Triads won (loot, runes, quests): owned, and counted in the total ever earned.</summary>
	public void earnTriads(int amount)
	{
		triadsOwned += amount;
		totalTriads += amount;
	}

	/// <summary>The reward lines of the level-rewards sheet for the level.</summary>
	public List<string> getBattleRewardsInfo(LevelInfo lvl, object x)
	{
		return gameDataManager.getLevelRewards(lvl.level);
	}

	/// <summary>Pays the level's reward lines: "N Triads", a gear's "recipe" or a "spell".</summary>
	public void earnBattleRewards(LevelInfo lvl)
	{
		foreach (string reward in getBattleRewardsInfo(lvl, null))
		{
			int split = reward.LastIndexOf(' ');
			string item = reward.Substring(0, split);
			string kind = reward.Substring(split + 1).ToLower();
			if (kind == "triads") earnTriads(int.Parse(item));
			else if (kind == "recipe") addGearRecipe(item);
			else if (kind == "spell") addSpellRecipe(item);
			Debug.Log("Reward: " + reward);
		}
	}

	/// <summary>The current Infinity Tower run, started on the "basic" board when none runs.</summary>
	public InfinityTowerData getScoutReportData()
	{
		if (infinityTowerData == null)
		{
			infinityTowerData = new InfinityTowerData();
			infinityTowerData.selectedTower = "basic";
		}
		return infinityTowerData;
	}

	/// <summary>Ends the run: a victory climbs one floor, a loss counts a defeat.</summary>
	public void infinityTowerOver(bool isVictory)
	{
		if (isVictory)
		{
			infinityLevel++;
			stats.addCount("towers", 1);
		}
		else
		{
			stats.addCount("defeats", 1);
		}
		infinityTowerData = null;
	}
}
