using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's logic on the _GameLogic object: builds the level's board, adds the level rules to
/// itself and hands them (and the quests) the board's events.
/// </summary>
public class BattleFieldLogic : MonoBehaviour
{
	public static BattleFieldLogic instance;
	public Match3TileManagerScript tilesManager;
	public QuestManager questManager;
	public MobLaneManager LaneManager;
	public BattleHUD battleHUD;
	public BattleLevel battleLevel;
	public bool isInfinityTower;
	
	/// <summary>The level rules added by addLevelRule, in order; the lane manager tells them of waves and the level's end.</summary>
	public readonly List<LevelLogicBase> levelRules = new List<LevelLogicBase>();
	private const int HEAL_RUNE_HP = 10;
	private const int TRIAD_RUNE_TRIADS = 5;
	private const int TREASURE_RUNE_TRIADS = 25;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// The level chosen on the conquest map, kept by the global manager.
		isInfinityTower = TOEMonoBehavior.GLOBAL_MANAGER.selectedInfinityTower;
		battleLevel = new BattleLevel(TOEMonoBehavior.GLOBAL_MANAGER.selectedLevel);
		// Each rule's own switch decides whether it acts on this level.
		addLevelRule<TileFreezer>();
		addLevelRule<TileLocker>();
		addLevelRule<TileCorruptor>();
		addLevelRule<BlockedTileGenerator>();
		addLevelRule<PowerWellManager>();
		addLevelRule<SpecialTileGenerator>();
		// A boss level and an Infinity Tower run have their own rules
		if(!string.IsNullOrEmpty(battleLevel.levelInfo.boss))
		{
			addLevelRule<BossLevelLogic>();
		}
		if(isInfinityTower)
		{
			addLevelRule<InfinityTower>();
		}
		battleLevel.loadBoardLayout();
		tilesManager.tilesMatched = tilesMatched;
		tilesManager.consumableTileClicked = consumableTileClicked;
		tilesManager.buildBoard(battleLevel.gameBoardLayout, new TileSet("Prefabs/battle/tiles/"));
	}
	
	/// <summary>Adds a rule to this object; its Start runs after the board is built.</summary>
	public T addLevelRule<T>() where T : LevelLogicBase
	{
		T rule = gameObject.AddComponent<T>();
		rule.TilesManager = tilesManager;
		rule.setBattleLevel(battleLevel);
		levelRules.Add(rule);
		return rule;
	}
	
	/// <summary>The level has ended: the board's matches and runes, the battle bar, the quest and the troops no longer act.</summary>
	public bool isLevelOver
	{
		get { return LaneManager != null && LaneManager.isLevelOver; }
	}
	
	void tilesMatched(List<MatchedTileGroup> groups, List<Match3TileScript> newTiles)
	{
		if(isLevelOver)
		{
			return;
		}
		foreach(LevelLogicBase rule in levelRules)
		{
			if(newTiles.Count > 0)
			{
				rule.NewTilesIncoming(newTiles);
			}
		}
		foreach(MatchedTileGroup group in groups)
		{
			foreach(LevelLogicBase rule in levelRules)
			{
				if(group.playerMatchedGroup)
				{
					rule.PlayerTilesMatched(group);
				}
				else
				{
					rule.CascadeTilesMatched(group);
				}
			}
			questAction(BATTLE_QUEST_ACTIONS.TILE_MATCH, group);
			// Each player match brings the spells nearer to ready and counts its runes (the "runes" stat)
			if(group.playerMatchedGroup)
			{
				TOEMonoBehavior.GLOBAL_MANAGER.playerData.stats.addCount("runes", group.getAllCount());
				foreach(CooldownController cd in FindObjectsOfType(typeof(CooldownController)))
				{
					cd.playerMatched();
				}
			}
			// Each player match fires a missile of its rune at the mobs
			if(group.playerMatchedGroup && LaneManager != null)
			{
				LaneManager.launchMissile(group.groupValue, group.getAllCount());
			}
		}
	}
	
	/// <summary>A special rune used up: the heal rune heals the tower, triad and treasure runes give triads (bombs are the board's).</summary>
	void consumableTileClicked(Match3TileScript tile)
	{
		if(isLevelOver)
		{
			return;
		}
		foreach(LevelLogicBase rule in levelRules)
		{
			rule.ConsumableTileClicked(tile);
		}
		questAction(BATTLE_QUEST_ACTIONS.TILE_CLICK, tile.specialValue);
		if(tile.specialValue == Strings.SPECIAL_TILE_HEAL)
		{
			healTower(HEAL_RUNE_HP, HEAL_TYPE.RUNE);
		}
		else if(tile.specialValue == Strings.SPECIAL_TILE_TRIAD || tile.specialValue == Strings.SPECIAL_TILE_TREASURE)
		{
			TOEMonoBehavior.GLOBAL_MANAGER.playerData.earnTriads((tile.specialValue == Strings.SPECIAL_TILE_TRIAD) ? TRIAD_RUNE_TRIADS : TREASURE_RUNE_TRIADS);
		}
	}
	
	/// <summary>Heals the tower up to its maximum; the quests see the change. False when it was whole.</summary>
	public bool healTower(int amount, HEAL_TYPE how)
	{
		int healed = Math.Min(amount, battleLevel.towerHPMax - battleLevel.towerHP);
		if(healed <= 0)
		{
			return false;
		}
		battleLevel.towerHP += healed;
		Debug.Log("Tower healed by " + healed + " (" + how + ")");
		questAction(BATTLE_QUEST_ACTIONS.HEALTH_CHANGE, healed.ToString());
		return true;
	}
	
	/// <summary>Hands a battle action to the level's quest, when there is a quest manager.</summary>
	public void questAction(BATTLE_QUEST_ACTIONS action, params object[] args)
	{
		if(questManager != null)
		{
			questManager.questAction(action, args);
		}
	}
	
	public void PauseGame(bool pause)
	{
		TOEMonoBehavior.isGamePaused = pause;
	}
	
	/// <summary>The tutorial popup closed (TutorialPopupController's message).</summary>
	void TutorialClosed(string tutName)
	{
		PauseGame(false);
	}
	
	/// <summary>Loads the battle scene again, for the same level (the global manager keeps it).</summary>
	public void restartLevel()
	{
		Application.LoadLevel(Strings.SCENE_BATTLE);
	}
}
