/*
 * Drives the game's startup, city saving and data loading against a throwaway save folder, then
 * checks the results. NewWorld resets the engine host and the manager's static state and points
 * persistent data at a folder. StartGame then boots the game the way a scene does. Every test
 * calls them in that order, and a test that reuses a folder calls NewWorld again before each
 * restart. That is how several saves are simulated over one folder. SaveCity makes a named city
 * current and writes it. The remaining tests check how saves are indexed, loaded, repaired and
 * deleted, and what the shipped tables contain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The game's start through GlobalManager, the city saves, and the shipped data tables.</summary>
public class DataTests
{
	/// <summary>A new, empty world with its own save folder (kept for the next session when given).</summary>
	public static string NewWorld(string saveFolder = null)
	{
		EngineHost.Reset();
		EngineHost.SetQualityLevels(Strings.QUALITY_LIST.ToArray(), Strings.QUALITY_LIST.IndexOf(Strings.QUALITY_DEFAULT));
		EngineHost.ResourcesFolder = null;
		// Without a folder, each call gets a unique temporary directory, so tests never see each
		// other's saves.
		EngineHost.PersistentDataPath = saveFolder ?? Path.Combine(Path.GetTempPath(), "dataplayer-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		typeof(GlobalManager).GetField("instanced", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		TOEMonoBehavior.GLOBAL_MANAGER = null;
		return EngineHost.PersistentDataPath;
	}

	/// <summary>The game's start as every scene makes it: the instancer creates _GlobalManager from its prefab.</summary>
	public static GlobalManager StartGame()
	{
		GlobalManagerSetup.RegisterPrefab();
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		return TOEMonoBehavior.GLOBAL_MANAGER;
	}

	/// <summary>
	/// Replaces the current player data with a new city carrying only a name and writes it at once.
	/// The save file name comes from the city name, so "Oslo" becomes pf_oslo.
	/// </summary>
	public static PlayerInfo SaveCity(GlobalManager gm, string name)
	{
		PlayerInfo city = new PlayerInfo();
		city.cityName = name;
		gm.setPlayerData(city);
		gm.savePlayerData();
		return city;
	}

	/// <summary>
	/// A first start on an empty folder must write only the system data. Saving the unnamed default
	/// city must add no file, which is why exactly one file is still expected after savePlayerData.
	/// </summary>
	[Fact]
	public void StartOnAnEmptyFolderMakesAFreshUnsavedCityAndWritesTheSystemData()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();

		Assert.Same(gm, GameObject.Find("_GlobalManager").GetComponent<GlobalManager>());
		Assert.NotNull(gm.playerData);
		Assert.Null(gm.playerData.cityName);
		Assert.Null(gm.playerData.dataFilename);
		// The fresh city must share the manager's GameDataManager instance, not hold a copy.
		Assert.Same(gm.gameDataManager, gm.playerData.gameDataManager);
		Assert.Equal(1, gm.playerData.TownHall.buildingLevel);
		Assert.Null(gm.globalData.lastPlayedCity);
		Assert.Equal(new[] { "system.t2d" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
		gm.savePlayerData();
		Assert.Single(Directory.GetFiles(folder));
	}

	/// <summary>
	/// Garbage in system.t2d must not stop the start: it is replaced by defaults that load back
	/// without error.
	/// </summary>
	[Fact]
	public void ADamagedSystemDataIsReplacedByTheDefaults()
	{
		string folder = NewWorld();
		File.WriteAllText(Path.Combine(folder, "system.t2d"), "damaged");

		GlobalManager gm = StartGame();
		Assert.NotNull(gm.gameDataManager.loadSystemData());
	}

	/// <summary>
	/// The second save becomes the last played city. After a restart on the same folder it is the
	/// one loaded, while the index still lists both saves.
	/// </summary>
	[Fact]
	public void StartLoadsTheLastPlayedCity()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();
		SaveCity(gm, "Rome");
		SaveCity(gm, "Oslo");
		Assert.Equal("pf_oslo", gm.globalData.lastPlayedCity);

		NewWorld(folder);
		gm = StartGame();
		Assert.Equal("Oslo", gm.playerData.cityName);
		Assert.Equal("pf_oslo", gm.playerData.dataFilename);
		Assert.Equal(2, gm.globalData.playerDataFiles.Count);
	}

	/// <summary>
	/// With the system data deleted there is no last-city record, so startup has to scan the
	/// folder's saves. The unreadable pf_aaa is skipped, Rome is loaded, and Rome is then recorded
	/// as last played.
	/// </summary>
	[Fact]
	public void WithoutALastCityTheFirstReadableSaveIsLoaded()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();
		SaveCity(gm, "Rome");
		// No system data, and an unreadable save beside the good one.
		File.Delete(Path.Combine(folder, "system.t2d"));
		File.WriteAllText(Path.Combine(folder, "pf_aaa.t2d"), "not a city");

		NewWorld(folder);
		gm = StartGame();
		Assert.Equal("Rome", gm.playerData.cityName);
		Assert.Equal("pf_rome", gm.globalData.lastPlayedCity);
	}

	/// <summary>
	/// When the recorded last city can't be read, it is removed from the index both in memory and
	/// in the rewritten system data, and an unnamed fresh city is started instead.
	/// </summary>
	[Fact]
	public void ABrokenLastCityIsDroppedFromTheIndexAndAFreshCityStarts()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();
		SaveCity(gm, "Rome");
		File.WriteAllText(Path.Combine(folder, "pf_rome.t2d"), "broken");

		NewWorld(folder);
		gm = StartGame();
		Assert.Null(gm.playerData.cityName);
		Assert.Null(gm.globalData.lastPlayedCity);
		Assert.Empty(gm.globalData.playerDataFiles);
		Assert.Empty(gm.gameDataManager.loadSystemData().playerDataFiles);
	}

	/// <summary>
	/// Sets one value in each part of the city, saves it, and loads it back as a new object to
	/// check every part survives.
	/// </summary>
	[Fact]
	public void ACityKeepsItsFieldsThroughSaveAndLoad()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();
		PlayerInfo city = SaveCity(gm, "Rome");
		city.triadsOwned = 345;
		city.woodOwned = 12;
		city.getBuilding(BuildingTypes.ARMORY).buildingLevel = 3;
		city.addGearRecipe("Catapult");
		city.addGearItem("Catapult", 4);
		city.addTroops("Archer", 7);
		city.inventory.equipInSlot(gm.gameDataManager.gearData[0], 2, SLOT_TYPE.GEAR);
		city.bestiary.getBeast("Goblin", true).beastKills = 9;
		city.stats.addCount("levels", 1);
		city.achievements.CompareAchievementsToStats();
		city.setTutorialViewed("HomeCity");
		city.policies.decisions.Add(new PolicyDecision { policyName = "Taxes", policyAnswer = 0 });
		gm.savePlayerData();

		gm.loadPlayerData("pf_rome");
		PlayerInfo back = gm.playerData;
		Assert.NotSame(city, back);
		Assert.Equal(345, back.triadsOwned);
		Assert.Equal(12, back.woodOwned);
		Assert.Equal(3, back.getBuilding(BuildingTypes.ARMORY).buildingLevel);
		Assert.True(back.hasPlayerResearchedGearRecipe("Catapult"));
		Assert.Equal(4, back.getGearCount("Catapult"));
		Assert.Equal(7, back.getTroopCount("Archer"));
		Assert.Equal("Catapult", back.inventory.getEquippedItem(2, SLOT_TYPE.GEAR).name);
		Assert.Equal(9, back.bestiary.getBeast("Goblin", false).beastKills);
		Assert.True(back.achievements.hasAchievement("First Blood"));
		// The tutorial marked viewed for HomeCity means the city scene has no pending tutorial
		// after loading.
		Assert.Null(back.getSceneTutorial(Strings.SCENE_CITY));
		// Answer 0 to the Taxes policy is expected to give a 0.1 town-hall cost bonus once
		// reloaded.
		Assert.Equal(0.1f, back.policies.getTownhallCostBonus(), 3);
		Assert.Same(gm.gameDataManager, back.gameDataManager);
	}

	/// <summary>
	/// A second save named Rome must not overwrite the first, so it gets the suffix: pf_rome_2.
	/// </summary>
	[Fact]
	public void DeletingTheCurrentCitySwitchesToAnotherThenToAFreshOne()
	{
		string folder = NewWorld();
		GlobalManager gm = StartGame();
		SaveCity(gm, "Rome");
		SaveCity(gm, "Rome");
		Assert.Equal("pf_rome_2", gm.playerData.dataFilename);

		// Deleting the current city removes its file and switches to the remaining save, which
		// also becomes last played.
		gm.deletePlayerData();
		Assert.Equal("pf_rome", gm.playerData.dataFilename);
		Assert.Equal("pf_rome", gm.globalData.lastPlayedCity);
		Assert.False(File.Exists(Path.Combine(folder, "pf_rome_2.t2d")));

		// Deleting the last save leaves an unnamed fresh city and an empty index; system.t2d is
		// the only file left in the folder.
		gm.deletePlayerData();
		Assert.Null(gm.playerData.cityName);
		Assert.Null(gm.globalData.lastPlayedCity);
		Assert.Empty(gm.globalData.playerDataFiles);
		Assert.Single(Directory.GetFiles(folder));
	}

	/// <summary>
	/// Checks counts and sample rows of each shipped table, and that an unknown mob name gives null
	/// rather than an exception.
	/// </summary>
	[Fact]
	public void TheTablesAreReadFromTheShippedSheets()
	{
		NewWorld();
		GameDataManager data = StartGame().gameDataManager;

		Assert.Equal(5, data.mobData.Length);
		MobInfo turtoom = data.GetMobInfo("Tiny Turtoom");
		Assert.Equal(3, turtoom.minLevel);
		Assert.True(turtoom.isResistant("void"));
		Assert.True(data.GetMobInfo("Grak the Destroyer").isBoss);
		Assert.Null(data.GetMobInfo("Nobody"));

		Assert.Equal(new[] { "Archer", "Scout", "Stone Thrower", "Healer", "Druid" }, Array.ConvertAll(data.troopData, t => t.name));
		TroopInfo stoner = data.troopData[2];
		Assert.Equal(TroopInfo.TroopType.Stoner, stoner.troopType);
		// The Stone Thrower's attack range is read as a Vector2 with a minimum of 3 and a maximum
		// of 6.
		Assert.Equal(new Vector2(3, 6), (Vector2)stoner.getBattleDataValue("attackrange", null));
		Assert.Equal(new[] { Strings.WORKER_FARM, Strings.WORKER_LUMBERMILL, Strings.WORKER_FOUNDARY, Strings.WORKER_LIBRARY, Strings.WORKER_ARMORY },
			Array.ConvertAll(data.workerData, w => w.name));
		GearInfo catapult = data.gearData[0];
		Assert.Equal(new object[] { "Catapult", 20, 5, 10, 8f }, new object[] { catapult.name, catapult.purchaseCost, catapult.ore, catapult.wood, catapult.cooldown });
		Assert.Equal(6, data.spellData[0].runesToMatch);

		// Over-Achiever's target amount is one less than the number of achievements, so it counts
		// all of the others.
		Assert.Equal(data.achievementData.Length, data.achievementManager.getByName("Over-Achiever").amount + 1);
		Assert.Equal(2, data.citizenDataManager.GetCitizenActionInfo("TALKING").citizenCount_min);
		Assert.Equal(CITIZEN_CITY_TYPE_REQ.MARTIAL, data.citizenDataManager.GetCitizenActionInfo("WALKING_ARMED").requiredCityType);
		Assert.Equal(2, data.policyData.Length);
		Assert.Equal("female_happy", data.citizenDataManager.GetCitizenThoughtInfo("HAPPINESS").getVoiceOver("Female"));

		Assert.Equal(55, data.levelData.Length);
		Assert.Equal("The Old Tower", data.getLevelInfo(3).name);
		Assert.Equal(55, data.getLevelInfo(55).level);
	}

	/// <summary>
	/// Creates each quest's class by name from the assembly that holds BattleQuestBase, and
	/// requires it to accept that quest's init string. The quest name is the failure message. Six
	/// distinct classes must be covered.
	/// </summary>
	[Fact]
	public void EveryShippedQuestIsReadByItsQuestClass()
	{
		NewWorld();
		GameDataManager data = StartGame().gameDataManager;
		List<string> classes = new List<string>();
		foreach (BattleQuestInfo quest in data.questData)
		{
			BattleQuestBase q = (BattleQuestBase)Activator.CreateInstance(typeof(BattleQuestBase).Assembly.GetType(quest.questClass));
			Assert.True(q.initFromString(quest.initString), quest.name);
			classes.Add(quest.questClass);
		}
		Assert.Equal(6, new HashSet<string>(classes).Count);
	}
}
