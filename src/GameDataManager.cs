using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's data tables, read once from the tab-separated sheets in Resources/Data, and the
/// system and city save files in Application.persistentDataPath.
/// </summary>
public class GameDataManager
{
	public static string SYSTEM_FILE = "system.t2d";
	public static string PLAYER_FILE_EXT = ".t2d";

	private static GameDataManager instance;

	public AchievementDataManager achievementManager;
	public AchievementInfo[] achievementData;
	public MobInfo[] mobData;
	public GearInfo[] gearData;
	public SpellInfo[] spellData;
	public TroopInfo[] troopData;
	public WorkerInfo[] workerData;
	public LevelInfo[] levelData;
	public StaticPolicyData[] policyData;
	public BattleQuestInfo[] questData;
	public CitizenDataManager citizenDataManager;
	private ArrayList buildingCosts;
	private ArrayList levelRewards;

	public static GameDataManager Instance()
	{
		if (instance == null)
		{
			instance = new GameDataManager();
		}
		return instance;
	}

	private GameDataManager()
	{
		mobData = MobInfo.makeMobData(loadSheet("mobs"));
		troopData = makeRows<TroopInfo>("troops");
		workerData = makeRows<WorkerInfo>("workers");
		gearData = makeRows<GearInfo>("gear");
		spellData = makeRows<SpellInfo>("spells");
		achievementData = makeRows<AchievementInfo>("achievements");
		questData = makeRows<BattleQuestInfo>("quests");
		policyData = StaticPolicyData.makePolicyData(loadSheet("policies"));
		buildingCosts = loadSheet("buildingCosts");
		levelRewards = loadSheet("levelRewards");
		achievementManager = new AchievementDataManager(achievementData);
		citizenDataManager = new CitizenDataManager();
		levelData = makeLevels();
	}

	/// <summary>
	/// Reads Resources/Data/name as rows of cells: the header row first, then one ArrayList per
	/// line. An empty cell is null, a number is a double, anything else a string.
	/// </summary>
	public static ArrayList loadSheet(string name)
	{
		TextAsset asset = Resources.Load("Data/" + name) as TextAsset;
		if (asset == null)
		{
			throw new FileNotFoundException("No data sheet Data/" + name);
		}
		ArrayList rows = new ArrayList();
		foreach (string line in asset.text.Replace("\r", string.Empty).Split('\n'))
		{
			if (line.Trim().Length == 0) continue;
			ArrayList row = new ArrayList();
			foreach (string cell in line.Split('\t'))
			{
				double number;
				if (cell.Length == 0)
					row.Add(null);
				else if (double.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					row.Add(number);
				else
					row.Add(cell);
			}
			rows.Add(row);
		}
		return rows;
	}

	/// <summary>One T per row after the header, filled by fromArrayList.</summary>
	public static T[] makeRows<T>(string sheet) where T : InfoBase, new()
	{
		ArrayList rows = loadSheet(sheet);
		List<T> list = new List<T>();
		for (int i = 1; i < rows.Count; i++)
		{
			T row = new T();
			row.fromArrayList(rows[i] as ArrayList);
			list.Add(row);
		}
		return list.ToArray();
	}

	/// <summary>
	/// The 55 levels of LevelData. A boss level gets the first boss mob whose level range covers
	/// it; the towers stand on the left unless a level logic moves them.
	/// </summary>
	private LevelInfo[] makeLevels()
	{
		LevelData data = new LevelData();
		LevelInfo[] levels = new LevelInfo[data.LEVELS.Count];
		for (int i = 0; i < levels.Length; i++)
		{
			Hashtable h = data.LEVELS[i] as Hashtable;
			LevelInfo info = new LevelInfo();
			info.level = (int)h["level"];
			info.name = (string)h["levelName"];
			info.towerSpawnSide = "left";
			info.battleLocation = "mitralon";
			if ((bool)h["boss"])
			{
				foreach (MobInfo mob in mobData)
				{
					if (mob.isBoss && mob.minLevel <= info.level && info.level <= mob.maxLevel)
					{
						info.boss = mob.name;
						break;
					}
				}
			}
			levels[i] = info;
		}
		return levels;
	}

	/// <summary>Level number n (1..55), or null.</summary>
	public LevelInfo getLevelInfo(int level)
	{
		return (level >= 1 && level <= levelData.Length) ? levelData[level - 1] : null;
	}

	public MobInfo GetMobInfo(string name)
	{
		foreach (MobInfo mob in mobData)
		{
			if (mob.name == name) return mob;
		}
		return null;
	}

	/// <summary>What reaching the given building level costs, from the building-costs sheet; null past the last level.</summary>
	public BuildingUpgradeCosts getBuildingCosts(int level)
	{
		for (int i = 1; i < buildingCosts.Count; i++)
		{
			ArrayList row = buildingCosts[i] as ArrayList;
			if ((int)(double)row[0] == level)
			{
				BuildingUpgradeCosts costs = new BuildingUpgradeCosts();
				costs.coins = (int)(double)row[1];
				costs.wood = (int)(double)row[2];
				costs.ore = (int)(double)row[3];
				costs.population = (int)(double)row[4];
				return costs;
			}
		}
		return null;
	}

	/// <summary>The reward lines of the level-rewards sheet for a level.</summary>
	public List<string> getLevelRewards(int level)
	{
		List<string> lines = new List<string>();
		for (int i = 1; i < levelRewards.Count; i++)
		{
			ArrayList row = levelRewards[i] as ArrayList;
			if ((int)(double)row[0] == level) lines.Add((string)row[1]);
		}
		return lines;
	}

	// SAVES //

	/// <summary>Where a save file of that name lives.</summary>
	public static string pathOf(string fname)
	{
		return Path.Combine(Application.persistentDataPath, fname);
	}

	/// <summary>The saved system data, or null when there is none or it cannot be read.</summary>
	public GlobalData loadSystemData()
	{
		return loadFile(SYSTEM_FILE) as GlobalData;
	}

	public void saveSystemData(GlobalData gd)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		gd.saveToFile(pathOf(SYSTEM_FILE));
	}

	/// <summary>The city saved as fname (a "pf_" name without extension), or null when it cannot be read.</summary>
	public PlayerInfo loadPlayerData(string fname)
	{
		PlayerInfo pd = loadFile(fname + PLAYER_FILE_EXT) as PlayerInfo;
		if (pd != null)
		{
			pd.gameDataManager = this;
			pd.dataFilename = fname;
		}
		return pd;
	}

	public void savePlayerData(PlayerInfo pd)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		pd.saveToFile(pathOf(pd.dataFilename + PLAYER_FILE_EXT));
	}

	public void deletePlayerData(PlayerInfo pd)
	{
		if (pd == null || pd.dataFilename == null) return;
		string path = pathOf(pd.dataFilename + PLAYER_FILE_EXT);
		if (File.Exists(path)) File.Delete(path);
	}

	private object loadFile(string fname)
	{
		string path = pathOf(fname);
		if (!File.Exists(path)) return null;
		try
		{
			return SaveableData.loadFromFile(path);
		}
		catch (Exception)
		{
			// The callers tell of it: "Global data null", "PLAYER DATA BROKEN!".
			return null;
		}
	}
}
