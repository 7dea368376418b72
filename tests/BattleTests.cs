/*
 * Runs whole battles through the engine host and checks what they produce. Each test calls Battle
 * to reset the shared world, load the battle scene and run one frame. It then acts through spawns,
 * board clicks, simulated keys and mouse input, and Run, which advances time in fixed frames.
 * Results are read from the player's data, the level, live scene objects and a shared log that the
 * static constructor fills from EngineHost.Logged. The log, the global manager and
 * BattleFieldLogic.instance are static, so every test relies on Battle resetting them before it
 * acts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The battle around the board (issue 6), through battles built as the host builds them.</summary>
public class BattleTests
{
	/// <summary>
	/// Frame length used by every Step, so one second of Run is 20 frames.
	/// </summary>
	const float DT = 0.05f;
	/// <summary>
	/// Shared by all tests; Battle clears it just before the first frame, so Logged counts only
	/// lines from the current battle.
	/// </summary>
	static List<string> log = new List<string>();

	/// <summary>
	/// A static constructor runs once, before the class is first used, so the handler is attached
	/// once and no line is logged twice.
	/// </summary>
	static BattleTests()
	{
		EngineHost.Logged += line => log.Add(line);
	}

	/// <summary>Loads the battle scene for a fresh player; prepare runs before the first frame.</summary>
	static MobLaneManager Battle(int level, bool infinity = false, Action<PlayerInfo> prepare = null, bool tutorialSeen = true)
	{
		// Starts from a new world, so no player or battle data from an earlier test carries over.
		DataTests.NewWorld();
		// Modal, pause and battle instance are static and outlive a test; clearing them stops
		// state left over from an earlier test from blocking this one, and lets the return line
		// read only the instance the new scene makes.
		TOEMonoBehavior.currentModal = null;
		TOEMonoBehavior.isGamePaused = false;
		BattleFieldLogic.instance = null;
		GlobalManagerSetup.RegisterPrefab();
		// The builder is set before LoadLevel, so loading the battle scene builds it through
		// Scenes.Build.
		EngineHost.SceneBuilder = name => Scenes.Build(name);
		Application.LoadLevel(Strings.SCENE_BATTLE);
		// The level choice is set after the load but before the first Step, the same window in
		// which prepare changes the player.
		TOEMonoBehavior.GLOBAL_MANAGER.selectedLevel = level;
		TOEMonoBehavior.GLOBAL_MANAGER.selectedInfinityTower = infinity;
		// Marking the battle tutorial as seen keeps its popup from pausing the game;
		// Tutorial_PausesTheBattle_UntilClosed passes false to get the popup.
		if (tutorialSeen) Player.setTutorialViewed("Battle");
		if (prepare != null) prepare(Player);
		// Cleared after setup, so only lines from the first frame on are counted.
		log.Clear();
		EngineHost.Step(DT);
		// The first frame must have created the battle; if it did not, this throws a
		// NullReferenceException.
		return BattleFieldLogic.instance.LaneManager;
	}

	static PlayerInfo Player { get { return TOEMonoBehavior.GLOBAL_MANAGER.playerData; } }
	static GameDataManager Data { get { return TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager; } }
	static BattleLevel Level { get { return BattleFieldLogic.instance.battleLevel; } }
	/// <summary>
	/// Seconds are rounded to whole frames: 1.5 s is 30 frames, 0.1 s is 2.
	/// </summary>
	static void Run(float seconds) { EngineHost.RunFrames((int)Math.Round(seconds / DT), DT); }
	/// <summary>
	/// Matches anywhere in a line, so "Quest complete" also counts "Quest complete: Goblin Hunt".
	/// </summary>
	static int Logged(string text) { return log.FindAll(l => l.Contains(text)).Count; }

	static MobController Spawn(MobLaneManager lm, string name)
	{
		// Fails the test at once if the lane manager refuses the spawn.
		Assert.True(lm.spawnMob(Data.GetMobInfo(name)));
		List<MobController> mobs = lm.liveMobs;
		// Returns the first live mob of that name in list order, which need not be the one just
		// spawned if another of that name is alive.
		return mobs.Find(m => m.mobInfo.name == name);
	}

	static void Press(KeyCode key)
	{
		// The key is down for one frame and up for the next, so the press spans exactly one frame;
		// each Press also advances the battle by two frames.
		EngineHost.SetKey(key, true);
		EngineHost.Step(DT);
		EngineHost.SetKey(key, false);
		EngineHost.Step(DT);
	}

	static SpellTroopGearButtonController Slot(string panel, int i)
	{
		// The index follows child order under the named panel of BattleBar.
		return GameObject.Find("BattleBar").transform.Find(panel).GetChild(i).GetComponent<SpellTroopGearButtonController>();
	}

	[Fact]
	public void PlayerFireMatch_MissileKillsGoblin_CountsForKillQuestAndBestiary()
	{
		MobLaneManager lm = Battle(1);
		// Triads before the quest reward, so the +20 can be checked exactly.
		int triads = Player.triadsOwned;
		Assert.Equal("KillQuest", BattleFieldLogic.instance.questManager.currentQuest.questClass);
		MobController goblin = Spawn(lm, "Goblin");
		Match3TileManagerScript board = BattleFieldLogic.instance.tilesManager;
		// Row 0 reads fire, fire, water with a fire above the water; swapping (2,0) and (2,1) puts
		// fire at (2,0), a player row of three fires.
		board.getTileAtXY(0, 0).tileValue = "fire";
		board.getTileAtXY(1, 0).tileValue = "fire";
		board.getTileAtXY(2, 0).tileValue = "water";
		board.getTileAtXY(2, 1).tileValue = "fire";
		board.tileClicked(board.getTileAtXY(2, 0));
		board.tileClicked(board.getTileAtXY(2, 1));
		// FindObjectOfType returns one object, and the test expects it to be the fire missile from
		// that match.
		MissileController missile = UnityEngine.Object.FindObjectOfType(typeof(MissileController)) as MissileController;
		Assert.Equal("fire", missile.fireData.tileval);
		Assert.StartsWith("MissileFire", missile.transform.GetChild(0).name);
		Run(1f);
		// A destroyed goblin equals null under Unity's overloaded ==, so either test shows it is
		// gone or dead.
		Assert.True(goblin == null || !goblin.isAlive);
		Assert.Equal(1, Player.bestiary.getBeast("Goblin", false).beastKills);
		Assert.Equal(1, Player.bestiary.getBeast("Goblin", false).spawnCount);
		// At least three, the matched fire runes; further matches after the swap may add more.
		Assert.True(Player.stats.getCount("runes") >= 3);
		Assert.True(BattleFieldLogic.instance.questManager.isQuestOver);
		Assert.Equal("ResourceIconBasicTriads", GameObject.Find("QuestSprite").GetComponent<UISprite>().spriteName);
		// The reward of 20 triads is shown on the quest panel and paid once, with a single
		// completion line.
		Assert.Equal("+20 Triads", GameObject.Find("QuestDescription").GetComponent<UILabel>().text);
		Assert.Equal(1, Logged("Quest complete: Goblin Hunt"));
		Assert.Equal(triads + 20, Player.triadsOwned);
	}

	[Fact]
	public void Resistances_MissilesAndSpellsSpareResistantMobs()
	{
		MobLaneManager lm = Battle(4);
		// With no mob on the field, the air missile is still flying at 0.5 s and is gone by 1.5 s
		// without leaving a hit effect.
		lm.launchMissile("air", 3);
		Run(0.5f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MissileController)));
		Run(1f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(MissileController)));
		Assert.Null(GameObject.Find("MissileHitAir(Clone)"));
		MobController turtoom = Spawn(lm, "Tiny Turtoom");
		// The missile stops at the turtoom: the tutor just behind it is spared.
		MobController tutor = Spawn(lm, "The Tutor");
		// The tutor stands 0.1 along x from the turtoom, so the missile meets the turtoom first.
		tutor.transform.position = turtoom.transform.position + new Vector3(0.1f, 0, 0);
		lm.launchMissile("water", 3);
		Run(1f);
		// The water missile strikes the turtoom, as its hit effect shows, yet leaves it at 3 HP.
		Assert.Equal(3f, turtoom.mobInfo.currentHP);
		Assert.True(tutor.isAlive);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(MissileController)));
		Assert.NotNull(GameObject.Find("MissileHitWater(Clone)"));
		MobController golem = Spawn(lm, "Stone Golem");
		// false means not killed: neither an earth missile nor gear damage of 5 lowers the golem
		// from 12 HP.
		Assert.False(golem.takeDamage(5, MOB_DAMAGE_TYPES.MISSILE, "earth"));
		Assert.Equal(12f, golem.mobInfo.currentHP);
		Assert.False(golem.takeDamage(5, MOB_DAMAGE_TYPES.GEAR, null));
		UnityEngine.Random.seed = 9; // the loot roll is then 42: a treasure chest (40-49)
		// A fire missile of 7 kills it, and the seeded roll decides the dropped loot.
		Assert.True(golem.takeDamage(7, MOB_DAMAGE_TYPES.MISSILE, "fire"));
		Assert.Equal(LOOT_TYPE.TREASURE_CHEST, (UnityEngine.Object.FindObjectOfType(typeof(LootController)) as LootController).lootType);
		// Hitting the dead golem again returns false and the bestiary keeps one kill, so a kill
		// counts once.
		Assert.False(golem.takeDamage(7, MOB_DAMAGE_TYPES.MISSILE, "fire"));
		Assert.Equal(1, Player.bestiary.getBeast("Stone Golem", false).beastKills);
	}

	/// <summary>A goblin's loot of the given kind, dropped at level 3.</summary>
	internal static LootController Loot(MobLaneManager lm, LOOT_TYPE type, Vector3 at)
	{
		// Instantiates the lane manager's loot prefab at the given point; the type is set before
		// init, and quantities differ by type in LootQuantity_ByTowerLevelAndBonus.
		LootController loot = (UnityEngine.Object.Instantiate(lm.LootPrefab, at, Quaternion.identity) as GameObject).GetComponent<LootController>();
		loot.lootType = type;
		loot.init(Data.GetMobInfo("Goblin"), 3);
		return loot;
	}

	[Fact]
	public void CoinPileClicked_AddsQuantityToTriads_WithFloatingLabel()
	{
		MobLaneManager lm = Battle(3);
		int triads = Player.triadsOwned;
		LootController loot = Loot(lm, LOOT_TYPE.COIN_PILE, new Vector3(3, 1, 3));
		GameObject go = loot.gameObject;
		// Wired by hand, so the mouse click below reaches lm.lootClicked.
		loot.lootClickedHandler = lm.lootClicked;
		Run(1f);
		// The mouse is placed on the loot's screen point and held for one frame, a click made
		// through the main camera.
		EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(go.transform.position));
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step(DT);
		EngineHost.SetMouseButton(0, false);
		Assert.Equal(triads + loot.lootQuantity, Player.triadsOwned);
		FloatingDamageLabelController label = UnityEngine.Object.FindObjectOfType(typeof(FloatingDamageLabelController)) as FloatingDamageLabelController;
		// The label shows the quantity behind a colour prefix and climbs a little each frame.
		Assert.Equal("[FFCC33]" + loot.lootQuantity, label.GetComponent<UILabel>().text);
		float y = label.transform.position.y;
		EngineHost.Step(DT);
		Assert.True(label.transform.position.y > y);
		Run(1.5f);
		// Unity's null comparison shows that both label and loot have been destroyed after 1.5 s.
		Assert.True(label == null && go == null);
		// Called directly, without the mouse; a scroll adds to the goblin's scrollsFound.
		lm.lootClicked(Loot(lm, LOOT_TYPE.SCROLL, new Vector3(3, 1, 3)));
		Assert.Equal(1, Player.bestiary.getBeast("Goblin", false).scrollsFound);
		// Two more piles make the 20 triads that level 3's quest asks for.
		for (int i = 0; i < 2; i++)
			lm.lootClicked(Loot(lm, LOOT_TYPE.COIN_PILE, Vector3.zero));
		Assert.Equal(1, Logged("Quest complete: Spoils of War"));
		// A scroll nobody clicks lies at y 0 after 6.5 s and is destroyed within another second.
		GameObject left = Loot(lm, LOOT_TYPE.SCROLL, new Vector3(3, 1, 3)).gameObject;
		Run(6.5f);
		Assert.Equal(0f, left.transform.position.y);
		Run(1f);
		Assert.True(left == null);
	}

	[Fact]
	public void LootQuantity_ByTowerLevelAndBonus()
	{
		MobLaneManager lm = Battle(3);
		// Quantities are random, so each range is checked over 20 drops with the 1.5 bonus in
		// force.
		Player.goldDropBonus = 1.5f;
		for (int i = 0; i < 20; i++)
		{
			LootController coin = Loot(lm, LOOT_TYPE.COIN_PILE, Vector3.zero);
			Assert.InRange(coin.lootQuantity, 13, 16);
			LootController chest = Loot(lm, LOOT_TYPE.TREASURE_CHEST, Vector3.zero);
			Assert.InRange(chest.lootQuantity, 18, 45);
			// Each chest lands at least 0.66 below the first spawner's x.
			Assert.True(chest.transform.position.x <= lm.SpawnerScripts[0].transform.position.x - 0.66f);
		}
	}

	[Fact]
	public void HealRuneClicked_CountsForTheHealQuest_TriadRuneForTheTriadsEarned()
	{
		MobLaneManager lm = Battle(2);
		EngineHost.Step(DT);
		MobController golem = Spawn(lm, "Stone Golem");
		// Two tower hits give the heal rune something to mend.
		lm.damageTower(golem);
		lm.damageTower(golem);
		Match3TileManagerScript board = BattleFieldLogic.instance.tilesManager;
		board.createSpecialTileAt(Strings.SPECIAL_TILE_HEAL, 0, 0, null);
		// Clicking consumes the heal rune, which completes level 2's quest.
		board.tileClicked(board.getTileAtXY(0, 0));
		Assert.Equal(1, Logged("Quest complete: Mend the Walls"));
		int total = Player.totalTriads;
		board.createSpecialTileAt(Strings.SPECIAL_TILE_TRIAD, 0, 0, null);
		board.tileClicked(board.getTileAtXY(0, 0));
		// A triad rune adds 5 to the lifetime total.
		Assert.Equal(total + 5, Player.totalTriads);
	}

	[Fact]
	public void TowerAtZeroHP_EndsTheLevelAsDefeatOnce()
	{
		MobLaneManager lm = Battle(1);
		// At 1 HP one goblin strike ends the level, while the bestiary still records 2 tower
		// damage from the goblin.
		Level.towerHP = 1;
		MobController goblin = Spawn(lm, "Goblin");
		// Twelve seconds let the goblin walk up and strike.
		Run(12f);
		// The tower's label shows 0, not -1; level 1's own mobs came too.
		Assert.Equal("0/" + Level.towerHPMax, (UnityEngine.Object.FindObjectOfType(typeof(BattleHUD)) as BattleHUD).TowerHPLabel.text);
		Assert.True(Level.totalMobsSpawned > 0);
		Assert.Equal(MOB_STATE.ATTACKING, goblin.state);
		// Compared to three decimal places.
		Assert.Equal(1.5f, goblin.mobInfo.damageDelay, 3);
		Assert.True(goblin.mobInfo.canDropScroll);
		Assert.True(lm.isLevelOver);
		Assert.Equal(1, Logged("ended: defeat"));
		Assert.Equal(0, Logged("ended: victory"));
		Assert.Equal(2, Player.bestiary.getBeast("Goblin", false).totalTowerDamage);
		// A defeat is logged once, counted in stats, and pays no reward.
		Assert.Equal(1, Player.stats.getCount("defeats"));
		Assert.Equal(0, Logged("Reward:"));

		// The battle is over: a triad rune pays nothing more and the quest's time stands still.
		int triads = Player.triadsOwned;
		Match3TileScript rune = BattleFieldLogic.instance.tilesManager.getTileAtXY(0, 0);
		rune.specialValue = Strings.SPECIAL_TILE_TRIAD;
		// Called directly to use the rune.
		BattleFieldLogic.instance.tilesManager.consumableTileClicked(rune);
		Assert.Equal(triads, Player.triadsOwned);
		// Nor does the goblin's kill complete the Goblin Hunt.
		goblin.takeDamage(100, MOB_DAMAGE_TYPES.MISSILE, null);
		Assert.Equal(0, Logged("Quest complete"));
		// A further minute passes without the stopped quest timing out.
		Run(60f);
		Assert.Equal(0, Logged("Quest failed"));
	}

	[Fact]
	public void Waves_SpawnUntilDone_ThenVictoryWhenNoMobIsLeft()
	{
		MobLaneManager lm = Battle(2);
		// No wave by 2.5 s; by 8.5 s wave 1 has spawned its five mobs.
		Run(2.5f);
		Assert.Equal(0, lm.waveNumber);
		// The castle stands on the left, so the achievement notices go to the right.
		AchievementScreenDisplay notices = (AchievementScreenDisplay)UnityEngine.Object.FindObjectOfType(typeof(AchievementScreenDisplay));
		Assert.Equal(UIAnchor.Side.Right, notices.Container.GetComponent<UIAnchor>().side);
		Run(6f);
		Assert.Equal(1, lm.waveNumber);
		Assert.Equal(5, Level.totalMobsSpawned);
		Assert.Equal(1, Logged("Wave 1 of 1 started"));
		// Another second spawns nothing, so the single wave is spent.
		Run(1f);
		Assert.Equal(5, Level.totalMobsSpawned);
		// Every live mob dies to gear damage, and half a second later the victory is logged once.
		foreach (MobController mob in lm.liveMobs) mob.takeDamage(100, MOB_DAMAGE_TYPES.GEAR, null);
		Run(0.5f);
		Assert.Equal(1, Logged("ended: victory"));
		// The mobs killed last still die away after the level ended.
		Run(1f);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(MobController)));
		// Beating level 2 records it as the highest level beaten, grants First Blood and
		// researches the Catapult recipe.
		Assert.Equal(2, Player.stats.getHighestLevelBeaten());
		Assert.True(Player.achievements.hasAchievement("First Blood"));
		Assert.True(Player.hasPlayerResearchedGearRecipe("Catapult"));
		int triads = Player.triadsOwned;
		// Together the two level rewards add 50 triads and leave Fire Ball among the researched
		// spells.
		Player.earnBattleRewards(new LevelInfo { level = 1 });
		Player.earnBattleRewards(new LevelInfo { level = 5 });
		Assert.Equal(triads + 50, Player.triadsOwned);
		Assert.Contains(Player.researchedItems, r => r.itemName == "Fire Ball" && r.type == (int)SLOT_TYPE.SPELL);
	}

	[Fact]
	public void BossLevel_SpawnsItsBossAfterTwoSeconds_WonWhenItDies()
	{
		MobLaneManager lm = Battle(12);
		// Level 12 has the last quest of the rotation.
		Assert.Equal("Wall Breaker", BattleFieldLogic.instance.questManager.currentQuest.name);
		// The boss name and the BossLevelLogic rule are added to a level already running.
		Level.levelInfo.boss = "Grak the Destroyer";
		BattleFieldLogic.instance.addLevelRule<BossLevelLogic>();
		// No boss at 1.8 s and one in play at 2.2 s, so it arrives between the two.
		Run(1.8f);
		Assert.False(Level.hasBoss);
		Run(0.4f);
		Assert.True(Level.bossInPlay);
		// The boss is the only mob spawned and makes the only wave.
		Assert.Equal(1, Level.totalMobsSpawned);
		Assert.Equal(1, Level.totalWaves);
		Assert.Contains(lm.liveMobs, m => m.mobInfo.isBoss);
		Run(2f);
		// Assert.Single returns the one live mob, so the kill lands on the boss, and bossInPlay
		// clears at once.
		Assert.Single(lm.liveMobs).takeDamage(100, MOB_DAMAGE_TYPES.GEAR, null);
		Assert.False(Level.bossInPlay);
		Run(1.5f);
		Assert.Equal(1, Logged("ended: victory"));
	}

	[Fact]
	public void InfinityRunAtLevel10_IsABossLevelWithTowerHP134_WonClimbsOneFloor()
	{
		// This seed puts the castle on the right.
		UnityEngine.Random.seed = 1;
		// Level 51 with the infinity flag; prepare sets the player to floor 10 before the first
		// frame.
		MobLaneManager lm = Battle(51, true, p => p.infinityLevel = 10);
		Assert.Equal(134, Level.towerHP);
		Assert.Equal(134, Level.towerHPMax);
		Assert.NotNull(BattleFieldLogic.instance.GetComponent<InfinityTower>());
		Run(1.2f);
		Assert.True(Level.hasBoss);
		MobController boss = Assert.Single(lm.liveMobs);
		Assert.Equal("Grak the Destroyer", boss.mobInfo.name);
		// Spawner x minus castle x; a negative value puts the spawner left of a castle on the
		// right.
		float side = lm.SpawnerScripts[0].transform.position.x - lm.Castle.position.x;
		Assert.Equal(CASTLE_LOCATION.RIGHT, Level.castleLocation);
		Assert.True(side < 0);
		// The boss walks toward the castle.
		float far = Math.Abs(boss.transform.position.x - lm.Castle.position.x);
		Run(1f);
		Assert.True(Math.Abs(boss.transform.position.x - lm.Castle.position.x) < far);
		boss.takeDamage(100, MOB_DAMAGE_TYPES.GEAR, null);
		// Four seconds let the level end, and the floor goes from 10 to 11 once.
		Run(4f);
		Assert.Equal(11, Player.infinityLevel); // InfinityTower's LevelEnded, once
		// An infinity run is no conquest level: not among the levels beaten.
		Assert.Equal(0, Player.stats.getHighestLevelBeaten());
	}

	[Fact]
	public void Key1_RunsTheFirstGearSlot_AndStartsItsCooldown()
	{
		MobLaneManager lm = Battle(3, false, p => {
			// Catapult in gear slot 0 with two uses, Spike Trap in slot 1 with one; keys 1 and 2
			// run these slots.
			p.inventory.equipInSlot(Array.Find(Data.gearData, g => g.name == "Catapult"), 0, SLOT_TYPE.GEAR);
			p.addGearItem("Catapult", 2);
			p.inventory.equipInSlot(Array.Find(Data.gearData, g => g.name == "Spike Trap"), 1, SLOT_TYPE.GEAR);
			p.addGearItem("Spike Trap", 1);
		});
		SpellTroopGearButtonController slot = Slot("GearButtons", 0);
		Assert.Equal("1", slot.label.text);
		Assert.IsType<catapultBattleScript>(slot.battleScript);
		// On an empty field the catapult is not spent.
		Press(KeyCode.Alpha1);
		Assert.Equal(2, Player.getGearCount("Catapult"));
		MobController goblin = Spawn(lm, "Goblin");
		Press(KeyCode.Alpha1);
		// The catapult kills the goblin outright and spends one use.
		Assert.Equal(0f, goblin.mobInfo.currentHP);
		Assert.Equal(1, Player.getGearCount("Catapult"));
		CooldownController cd = slot.GetComponent<CooldownController>();
		Assert.Equal("8s", cd.GetTooltip());
		// The cooldown waits while the game is paused.
		TOEMonoBehavior.isGamePaused = true;
		// Two paused seconds leave the cooldown at 8s.
		Run(2f);
		TOEMonoBehavior.isGamePaused = false;
		Assert.Equal("8s", cd.GetTooltip());
		Spawn(lm, "Goblin");
		// The keypad 1 press during the cooldown spends nothing.
		Press(KeyCode.Keypad1);
		Assert.Equal(1, Player.getGearCount("Catapult"));
		Run(8f);
		// After 8 s the tooltip is empty and the slot is ready.
		Assert.Equal(string.Empty, cd.GetTooltip());
		Press(KeyCode.Alpha1);
		Assert.Equal(0, Player.getGearCount("Catapult"));
		// The last catapult is spent and the slot locks.
		Assert.True(cd.Locked);
		Run(9f);
		goblin = Spawn(lm, "Goblin");
		Press(KeyCode.Alpha1);
		// With no catapult left, pressing again leaves the new goblin at 4 HP.
		Assert.Equal(4f, goblin.mobInfo.currentHP);
		// Key 2's spike trap wounds every mob, the farthest from the castle too.
		Press(KeyCode.Alpha2);
		List<MobController> mobs = lm.liveMobs;
		// The last mob in liveMobs is hit by the spike trap.
		Assert.Equal(2f, mobs[mobs.Count - 1].mobInfo.currentHP);
	}

	[Fact]
	public void AKeypadKeyWithNoNumberRowTwin_RunsItsSlot()
	{
		MobLaneManager lm = Battle(3, false, p => {
			// The rebinding is made in prepare, so it is in place before the first frame.
			TOEMonoBehavior.GLOBAL_MANAGER.globalData.keybindingData.bb_GearButtons[0] = KeyCode.KeypadEnter;
			p.inventory.equipInSlot(Array.Find(Data.gearData, g => g.name == "Catapult"), 0, SLOT_TYPE.GEAR);
			p.addGearItem("Catapult", 1);
		});
		MobController goblin = Spawn(lm, "Goblin");
		Press(KeyCode.KeypadEnter);
		Assert.Equal(0f, goblin.mobInfo.currentHP);
	}

	[Fact]
	public void HealSpell_ReadyAfterItsRunesToMatchPlayerMatches_FromTheStartAndAfterEachCast()
	{
		Battle(3, false, p => p.inventory.equipInSlot(Array.Find(Data.spellData, s => s.name == "Heal"), 0, SLOT_TYPE.SPELL));
		Level.towerHP = 50;
		Match3TileManagerScript board = BattleFieldLogic.instance.tilesManager;
		// One pass holding a player group and a non-player group; the test name says only player
		// matches count.
		List<MatchedTileGroup> pass = new List<MatchedTileGroup> { new MatchedTileGroup { playerMatchedGroup = true, groupValue = "fire" }, new MatchedTileGroup { groupValue = "fire" } };
		// Four passes leave Heal one match short: Q does nothing and the tooltip asks for one more
		// match.
		for (int i = 0; i < 4; i++) board.tilesMatched(pass, new List<Match3TileScript>());
		Press(KeyCode.Q);
		Assert.Equal(50, Level.towerHP);
		Assert.Equal("1 match", Slot("SpellButtons", 0).GetComponent<CooldownController>().GetTooltip());
		board.tilesMatched(pass, new List<Match3TileScript>());
		// The fifth pass makes Heal ready: Q raises the tower from 50 to 60, and an immediate
		// second Q does nothing.
		Press(KeyCode.Q);
		Assert.Equal(60, Level.towerHP);
		Press(KeyCode.Q);
		Assert.Equal(60, Level.towerHP);
		// After a defeat the keys use nothing.
		for (int i = 0; i < 5; i++) board.tilesMatched(pass, new List<Match3TileScript>());
		Level.towerHP = 0;
		// Five more passes ready the spell again, but with the tower at 0 a frame ends the level
		// and Q heals nothing.
		Run(0.1f);
		Press(KeyCode.Q);
		Assert.Equal(0, Level.towerHP);
	}

	[Fact]
	public void FireBallBurnsTheLeadMobsLane_FreezeStopsTheMobsForThreeSeconds_NeitherSpentOnAnEmptyField()
	{
		MobLaneManager lm = Battle(3, false, p => {
			p.inventory.equipInSlot(Array.Find(Data.spellData, s => s.name == "Freeze"), 0, SLOT_TYPE.SPELL);
			p.inventory.equipInSlot(Array.Find(Data.spellData, s => s.name == "Fire Ball"), 1, SLOT_TYPE.SPELL);
		});
		List<MatchedTileGroup> pass = new List<MatchedTileGroup> { new MatchedTileGroup { playerMatchedGroup = true, groupValue = "fire" } };
		// Eight player passes are enough to ready both spells.
		for (int i = 0; i < 8; i++) BattleFieldLogic.instance.tilesManager.tilesMatched(pass, new List<Match3TileScript>());
		// No mob is on the field yet: neither spell is spent.
		Press(KeyCode.Q);
		Press(KeyCode.W);
		MobController goblin = Spawn(lm, "Goblin");
		Run(1f);
		// A golem behind the goblin, in another lane.
		MobController golem = Spawn(lm, "Stone Golem");
		Vector3 p0 = golem.transform.position;
		// The golem is moved to the other z, 9 if the goblin is at 8, otherwise 8.
		golem.transform.position = new Vector3(p0.x, p0.y, goblin.transform.position.z == 8f ? 9f : 8f);
		// Grak, behind the goblin in its lane, resists fire.
		MobController grak = Spawn(lm, "Grak the Destroyer");
		grak.transform.position = new Vector3(p0.x, p0.y, goblin.transform.position.z);
		// W casts Fire Ball: the goblin dies, the golem in the other lane keeps 12 HP and Grak
		// keeps 60.
		Press(KeyCode.W);
		Assert.False(goblin.isAlive);
		Assert.Equal(12f, golem.mobInfo.currentHP);
		Assert.Equal(60f, grak.mobInfo.currentHP);
		// Q casts Freeze: the golem is still idle at 2.5 s and walking again at 3.5 s.
		Press(KeyCode.Q);
		Run(2.5f);
		Assert.Equal(MOB_STATE.IDLE, golem.state);
		Run(1f);
		Assert.Equal(MOB_STATE.WALKING, golem.state);
	}

	[Fact]
	public void DeployedArcher_PlaysWalkThenFireBow()
	{
		MobLaneManager lm = Battle(3, false, p => {
			p.inventory.equipInSlot(Array.Find(Data.troopData, t => t.name == "Archer"), 0, SLOT_TYPE.TROOP);
			p.addTroops("Archer", 1);
			p.inventory.equipInSlot(Array.Find(Data.troopData, t => t.name == "Healer"), 1, SLOT_TYPE.TROOP);
			p.addTroops("Healer", 1);
		});
		Level.towerHP = 50;
		MobController goblin = Spawn(lm, "Goblin");
		// Keys 7 and 8 deploy troop slots 0 and 1.
		Press(KeyCode.Alpha7);
		Press(KeyCode.Alpha8);
		Run(0.2f);
		Assert.Equal(0, Player.getTroopCount("Archer"));
		Animator archer = GameObject.Find("Archer").GetComponent<Animator>();
		Assert.True(archer.GetBool("Walk"));
		Run(2.5f);
		Assert.False(archer.GetBool("Walk"));
		Assert.True(archer.GetBool("FireBow"));
		Assert.Equal(2f, goblin.mobInfo.currentHP);
		Assert.Equal(55, Level.towerHP); // the healer's heal=5
		// A troop that is dying as the level ends still dies away.
		goblin.mobInfo.currentHP = 1000;
		goblin.mobInfo.damage = 20;
		goblin.transform.position = archer.transform.position;
		goblin.stop(100);
		for (int i = 0; i < 200 && !archer.GetBool("Death"); i++) Run(DT);
		// Inside its minimum range (2) the archer does not shoot.
		Assert.Equal(1000f, goblin.mobInfo.currentHP);
		Level.towerHP = 0;
		// The level ends at tower HP 0, and the dying archer is still removed.
		Run(2f);
		Assert.True(lm.isLevelOver);
		Assert.Null(GameObject.Find("Archer"));
	}

	[Fact]
	public void Quest_TimesOutAsAFailure()
	{
		Battle(4);
		// The tower holds out, so the level outlasts the quest.
		Level.towerHP = 10000;
		QuestManager qm = BattleFieldLogic.instance.questManager;
		Assert.Equal("Fire Runes", qm.currentQuest.name);
		Assert.Equal("Fire Runes", GameObject.Find("QuestName").GetComponent<UILabel>().text);
		UIPanel timer = GameObject.Find("QuestTimer").GetComponent<UIPanel>();
		// After 30 s the timer panel's clip x lies between -80 and -70; by 61 s the quest has
		// failed.
		Run(30f);
		Assert.InRange(timer.clipRange.x, -80f, -70f);
		Run(31f);
		Assert.True(qm.isQuestOver);
		Assert.Equal("QuestIcon_Fail", GameObject.Find("QuestSprite").GetComponent<UISprite>().spriteName);
		// A tile match after the failure does not complete the quest.
		qm.questAction(BATTLE_QUEST_ACTIONS.TILE_MATCH, new object[] { null });
		Assert.Equal(0, Logged("Quest complete"));
	}

	[Fact]
	public void Tutorial_PausesTheBattle_UntilClosed()
	{
		// tutorialSeen is false, so the tutorial popup opens and pauses the game.
		MobLaneManager lm = Battle(2, false, null, false);
		EngineHost.Step(DT);
		TutorialPopupController tut = UnityEngine.Object.FindObjectOfType(typeof(TutorialPopupController)) as TutorialPopupController;
		Assert.True(TOEMonoBehavior.isGamePaused);
		Run(5f);
		Assert.Equal(0, lm.waveNumber);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(TutorialController)));
		// Closed through OnClick, as a UI button would send it.
		tut.transform.Find("CloseButton").gameObject.SendMessage("OnClick");
		EngineHost.Step(DT);
		Assert.False(TOEMonoBehavior.isGamePaused);
		Run(5f);
		Assert.Equal(1, lm.waveNumber);
	}

	[Fact]
	public void SystemMenu_RestartRebuildsTheBattle_SurrenderLeavesForTheConquestMap()
	{
		MobLaneManager lm = Battle(2);
		Level.towerHP = 50;
		SystemMenuController menu = SystemMenuController.instance;
		// A fresh ButtonUI whose val carries the menu command.
		ButtonUI button = new GameObject("b").AddComponent<ButtonUI>();
		button.val = Strings.MENU_RESTART;
		menu.OnButtonClick(button);
		EngineHost.Step(DT);
		// Restart gives back a full 100 HP tower under a new lane manager.
		Assert.Equal(100, Level.towerHP);
		Assert.NotSame(lm, BattleFieldLogic.instance.LaneManager);
		button = new GameObject("b").AddComponent<ButtonUI>();
		button.val = Strings.MENU_SURRENDER;
		SystemMenuController.instance.OnButtonClick(button);
		EngineHost.Step(DT);
		(UnityEngine.Object.FindObjectOfType(typeof(ConfirmationPopupController)) as ConfirmationPopupController).OKClicked();
		// After OK is confirmed, the conquest scene is loaded within a second.
		Run(1f);
		Assert.Equal(Strings.SCENE_CONQUEST, Application.loadedLevelName);
	}

	[Fact]
	public void KeyLabels()
	{
		// Fire Ball in spell slot 0 is labelled Q and run by fireballBattleScript.
		Battle(3, false, p => p.inventory.equipInSlot(Array.Find(Data.spellData, i => i.name == "Fire Ball"), 0, SLOT_TYPE.SPELL));
		Assert.Equal("Q", Slot("SpellButtons", 0).label.text);
		Assert.IsType<fireballBattleScript>(Slot("SpellButtons", 0).battleScript);
	}
}
