/*
 * Tests that drive the city, building popups, achievements, production and inventory through a
 * headless engine host and assert on the shared player data and the UI labels. Each test first
 * resets the world through DataTests.NewWorld, since the player data sits on a static global
 * manager that every test shares. It then builds a scene with the City or Menu helper, changes the
 * player's resources and buildings, and advances frames with EngineHost.Step or RunFrames so that
 * Start, Update and end-of-frame work run before anything is checked. Popup and ClickIcon open a
 * building's popup and select an icon the way a click would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The player's city and progress through the scripts that show and change them.</summary>
public class PlayerTests
{
	/// <summary>
	/// Read through the global manager on every use, so after NewWorld it always reaches the
	/// current player data and never a stale one.
	/// </summary>
	static PlayerInfo player { get { return TOEMonoBehavior.GLOBAL_MANAGER.playerData; } }

	/// <summary>The home city as the host builds it, for a city named Rome, after its first frame.</summary>
	static BuildingHUDManager City()
	{
		// The order matters: the world and prefab come first, then the scene, then the city name,
		// and finally one frame so the scene's scripts start before the HUD is found by name.
		DataTests.NewWorld();
		GlobalManagerSetup.RegisterPrefab();
		HomeCityScene.Build();
		player.cityName = "Rome";
		EngineHost.Step(0.1f);
		return GameObject.Find("_GameLogic").GetComponent<BuildingHUDManager>();
	}

	/// <summary>The building's popup, opened as a build-bar click opens it.</summary>
	static ResourceCreateController Popup(BuildingHUDManager hud, string building)
	{
		// showPopup alone leaves the old popup in place for this frame, so the step below has to
		// run before the child lookup.
		hud.showPopup(building);
		// The previous popup goes at the end of the frame.
		EngineHost.Step(0.1f);
		return hud.GetComponentInChildren<ResourceCreateController>();
	}

	[Fact]
	public void TheLeftPanelBuildsTheLibraryFromItsPopup_SavesAndClosesIt()
	{
		BuildingHUDManager hud = City();
		// The 60 triads and 25 wood fall to 10 and 5 once the library is built, so a level-1
		// library costs 50 triads and 20 wood.
		player.triadsOwned = 60;
		player.woodOwned = 25;
		BuildingInfo library = player.getBuilding(BuildingTypes.LIBRARY);
		LeftPanelController left = Popup(hud, Strings.BUILDING_LIBRARY).leftPanel;
		Assert.Equal(Strings.PURPOSE_LIBRARY, left.headerLabel.text);
		Assert.Equal("Library\nNot built yet", left.midSectionLabel.text);

		// SendMessage delivers the same OnClick that a UI click sends to the button's scripts.
		left.transform.FindChild("UpgradeButton").gameObject.SendMessage("OnClick");
		EngineHost.Step(0.1f);
		Assert.Equal(1, library.buildingLevel);
		Assert.Equal(new[] { 10, 5 }, new[] { player.triadsOwned, player.woodOwned });
		// The save file is named from the city name set in City, lowercased, and sits under
		// persistentDataPath.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "pf_rome.t2d")));
		// The HUD hears the level-up: the popup closes.
		Assert.True(left == null);
	}

	[Fact]
	public void TheLeftPanelRefusesAShortUpgrade()
	{
		BuildingHUDManager hud = City();
		// 49 triads is one short of the library's 50, which both disables the button and sets the
		// bottom label.
		player.triadsOwned = 49;
		player.woodOwned = 25;
		LeftPanelController left = Popup(hud, Strings.BUILDING_LIBRARY).leftPanel;
		GameObject button = left.transform.FindChild("UpgradeButton").gameObject;
		Assert.False(button.GetComponent<UIImageButton>().isEnabled);
		Assert.Equal("You possess insufficient\n resources to upgrade\n this building.", left.bottomLabel.text);

		// The click still arrives on the disabled button, yet the level and the triads stay
		// unchanged, so the upgrade path makes its own resource check.
		button.SendMessage("OnClick");
		Assert.Equal(0, player.getBuilding(BuildingTypes.LIBRARY).buildingLevel);
		Assert.Equal(49, player.triadsOwned);
	}

	[Fact]
	public void TheBuildingPopupShowsTheNextLevelsCostsAndUpgradesWhenAffordable()
	{
		BuildingHUDManager hud = City();
		// With the farm already at level 1, the popup shows what level 2 costs.
		player.getBuilding(BuildingTypes.FARM).buildingLevel = 1;
		player.triadsOwned = 100;
		player.woodOwned = 40;
		player.oreOwned = 10;
		hud.showPopup(Strings.BUILDING_FARM);
		EngineHost.Step(0.1f);
		BuildingInfoDisplayController info = hud.GetComponentInChildren<BuildingInfoDisplayController>();

		Assert.Equal(Strings.HARVEST_FOOD, info.headerLabel.text);
		Assert.Equal(new[] { "100", "40", "20", "20" }, new[] { info.TriadCost.valueDisplay.text, info.WoodCost.valueDisplay.text, info.OreCost.valueDisplay.text, info.PopCost.valueDisplay.text });
		// Each marker is active where the player falls short: 10 ore is under 20 and the
		// population is under 20, while 100 triads and 40 wood meet their costs exactly.
		Assert.Equal(new[] { false, false, true, true }, new[] { info.enoughCoin.gameObject.activeSelf, info.enoughWood.gameObject.activeSelf, info.enoughOre.gameObject.activeSelf, info.enoughPop.gameObject.activeSelf });
		GameObject buy = info.BuyButtonlabel.transform.parent.gameObject;
		Assert.False(buy.GetComponent<UIImageButton>().isEnabled);

		player.oreOwned = 20;
		player.cityPopulation = 20;
		// setBuildingInfo refreshes the display and the button right away, with no frame step in
		// between.
		info.setBuildingInfo(player.getBuilding(BuildingTypes.FARM));
		Assert.True(buy.GetComponent<UIImageButton>().isEnabled);
		info.OnUpgradeBuilding(buy);
		Assert.Equal(2, player.getBuilding(BuildingTypes.FARM).buildingLevel);
		// Triads, wood and ore are spent down to zero, but the population of 20 stays, so
		// population is a requirement and is never spent.
		Assert.Equal(new[] { 0, 0, 0, 20 }, new[] { player.triadsOwned, player.woodOwned, player.oreOwned, player.cityPopulation });
	}

	/// <summary>
	/// The popup is reopened on every call so the cost panel reflects the current player state; the
	/// icon is matched by its item name, and the method throws when the building offers no such
	/// item.
	/// </summary>
	static UnitCostInfoController ClickIcon(BuildingHUDManager hud, string building, string item)
	{
		ResourceCreateController popup = Popup(hud, building);
		foreach (ResourceIconDisplay icon in popup.MiddlePanelContainer.GetComponentsInChildren<ResourceIconDisplay>())
		{
			if (icon.itemData.name == item)
			{
				popup.ResourceIconClicked(icon);
				return popup.GetComponentInChildren<UnitCostInfoController>();
			}
		}
		throw new Exception("no icon " + item);
	}

	[Fact]
	public void TheUnitCostPanelNamesTheFirstUnmetRequirement()
	{
		BuildingHUDManager hud = City();
		// Each unmet requirement follows two newlines and the [FF0000] color tag, after the item's
		// description.
		string red = "\n\n[FF0000]";
		// Checks run in a fixed order: research first, then Armory storage, then resources. Each
		// later message only appears once the earlier ones are met.
		UnitCostInfoController cost = ClickIcon(hud, Strings.BUILDING_BLACKSMITH, "Catapult");
		Assert.Equal("Per Unit Costs:", cost.CostTypeLabel.text);
		Assert.Equal("Flings a stone at the lead mob." + red + "Research at the Armory. ", cost.DescriptionLabel.text);

		player.addGearRecipe("Catapult");
		cost = ClickIcon(hud, Strings.BUILDING_BLACKSMITH, "Catapult");
		// Once researched, the catapult still fails on storage, because an Armory at level 0
		// stores none.
		Assert.EndsWith(red + "Armory Storage Full. ", cost.DescriptionLabel.text);

		player.getBuilding(BuildingTypes.ARMORY).buildingLevel = 1;
		cost = ClickIcon(hud, Strings.BUILDING_BLACKSMITH, "Catapult");
		Assert.EndsWith(red + "Not enough resources!", cost.DescriptionLabel.text);
		// Raising ore to 5 clears every requirement, so the description stands alone with no red
		// line.
		player.oreOwned = 5;
		cost = ClickIcon(hud, Strings.BUILDING_BLACKSMITH, "Catapult");
		Assert.Equal("Flings a stone at the lead mob.", cost.DescriptionLabel.text);
		// A level-1 Armory stores 5 of each gear.
		player.addGearItem("Catapult", 5);
		cost = ClickIcon(hud, Strings.BUILDING_BLACKSMITH, "Catapult");
		Assert.EndsWith(red + "Armory Storage Full. ", cost.DescriptionLabel.text);

		cost = ClickIcon(hud, Strings.BUILDING_TOWNHALL, "Stone Thrower");
		// Town Hall items are locked by the Town Hall's level and by population in the same red
		// line format.
		Assert.EndsWith(red + "Requires Town Hall Level: 2", cost.DescriptionLabel.text);
		cost = ClickIcon(hud, Strings.BUILDING_TOWNHALL, "Smelter");
		Assert.EndsWith(red + "Available with minimum\n 20 Population.", cost.DescriptionLabel.text);
	}

	[Fact]
	public void TheTownHallShowsWorkersAndTroopsWithCountsAndLocks()
	{
		BuildingHUDManager hud = City();
		player.addTroops("Archer", 7);
		hud.showPopup(Strings.BUILDING_TOWNHALL);
		EngineHost.Step(0.1f);
		ResourceCreateController popup = hud.GetComponentInChildren<ResourceCreateController>();
		Dictionary<string, ResourceIconDisplay> icons = new Dictionary<string, ResourceIconDisplay>();
		foreach (ResourceIconDisplay icon in popup.MiddlePanelContainer.GetComponentsInChildren<ResourceIconDisplay>())
		{
			icons[icon.itemData.name] = icon;
		}
		// The dictionary is keyed by item name, so this count of 10 also shows that no two icons
		// share a name.
		Assert.Equal(10, icons.Count);
		Assert.Equal("7", icons["Archer"].ItemCount.text);
		Assert.Equal(RESOURCE_ICON_DISPLAY_STATE.NORMAL, icons["Archer"].currentState);
		Assert.Equal(RESOURCE_ICON_DISPLAY_STATE.LOCKED, icons["Stone Thrower"].currentState);
		Assert.Equal(RESOURCE_ICON_DISPLAY_STATE.NORMAL, icons["Farmer"].currentState);
		Assert.Equal(RESOURCE_ICON_DISPLAY_STATE.LOCKED, icons["Smelter"].currentState);
	}

	/// <summary>
	/// Builds one entry of the cheat's item lists; Count is ignored for spells, which are passed 0.
	/// </summary>
	static StartCityCheat.ItemCount Item(string name, bool equipped, int count)
	{
		return new StartCityCheat.ItemCount { Name = name, Equipped = equipped, Count = count };
	}

	[Fact]
	public void TheCheatCityFillsTheBattleBarInListOrder()
	{
		DataTests.NewWorld();
		DataTests.StartGame();
		// The static instance is cleared before the new component is added, so none from an
		// earlier test comes before it.
		StartCityCheat.instance = null;
		StartCityCheat cheat = new GameObject("StartCityCheat").AddComponent<StartCityCheat>();
		cheat.Init_Ore = 30;
		cheat.StartingGear = new[] { Item("Catapult", true, 3), Item("Ballista", false, 1), Item("Spike Trap", true, 2) };
		cheat.SpellsKnown = new[] { Item("Fire Ball", true, 0), Item("Freeze", false, 0), Item("Heal", true, 0) };
		cheat.StartingTroops = new[] { Item("Archer", true, 5), Item("Scout", true, 3), Item("Druid", true, 1) };
		cheat.Init_Buildings = new[] { Item("Armory", false, 2), Item("Lumber_Mill", false, 3) };
		cheat.CityCreated();

		InventoryManager inv = player.inventory;
		Func<SLOT_TYPE, int, string> slot = (type, i) => inv.getEquippedItem(i, type) == null ? null : inv.getEquippedItem(i, type).name;
		// Equipped items fill the bar in list order and skip the unequipped ones: Ballista is not
		// equipped, so Spike Trap takes slot 1 and slot 2 stays empty.
		Assert.Equal(new[] { "Catapult", "Spike Trap", null }, new[] { slot(SLOT_TYPE.GEAR, 0), slot(SLOT_TYPE.GEAR, 1), slot(SLOT_TYPE.GEAR, 2) });
		Assert.Equal(new[] { "Fire Ball", "Heal", null }, new[] { slot(SLOT_TYPE.SPELL, 0), slot(SLOT_TYPE.SPELL, 1), slot(SLOT_TYPE.SPELL, 2) });
		Assert.Equal(new[] { "Archer", "Scout" }, new[] { slot(SLOT_TYPE.TROOP, 0), slot(SLOT_TYPE.TROOP, 1) });
		Assert.Equal("GearCatapult", inv.getEquippedItem(0, SLOT_TYPE.GEAR).spriteName);
		// Unequipped gear is still owned and researched: Ballista has a count of 1 and its recipe
		// is known.
		Assert.Equal(new[] { 3, 1, 1 }, new[] { player.getGearCount("Catapult"), player.getGearCount("Ballista"), player.getTroopCount("Druid") });
		Assert.True(player.hasPlayerResearchedGearRecipe("Ballista"));
		Assert.Equal(new[] { 110, 110, 150, 30 }, new[] { player.triadsOwned, player.totalTriads, player.cityPopulation, player.oreOwned });
		Assert.Equal(new[] { 2, 3 }, new[] { player.getBuilding(BuildingTypes.ARMORY).buildingLevel, player.getBuilding(BuildingTypes.LUMBER_MILL).buildingLevel });
	}

	/// <summary>A started game with the scenes' UI camera (system menu, achievement notices), after its first frame.</summary>
	static SystemMenuController Menu()
	{
		DataTests.NewWorld();
		DataTests.StartGame();
		MainScene.AddSystemMenu();
		player.cityName = "Rome";
		EngineHost.Step(0.1f);
		return SystemMenuController.instance;
	}

	/// <summary>
	/// Earned achievements count toward the label, and opening the profile clears their new flag.
	/// </summary>
	[Fact]
	public void TheProfilesAchievementListPutsNewThenProgressThenUnstartedThenOldAndCountsEarned()
	{
		SystemMenuController menu = Menu();
		// Humbled is earned and then marked as viewed before the others, which makes it the one
		// old entry.
		player.stats.addCount("defeats", 1);
		player.achievements.CompareAchievementsToStats();
		player.achievements.updateLastAchievementView();
		player.stats.addCount("levels", 1);
		player.addTroops("Archer", 5);
		// Each match adds its runes: two matches reach Rune Reader's 100. A beast met starts Beast Watcher.
		player.stats.addCount("runes", 60);
		player.stats.addCount("runes", 40);
		player.bestiary.getBeast("Goblin", true);
		player.achievements.CompareAchievementsToStats();
		menu.openProfile();
		EngineHost.Step(0.1f);

		AchievementController ac = menu.GetComponentInChildren<AchievementController>();
		List<AchievementRendererController> rows = new List<AchievementRendererController>(ac.DragPanel.GetComponentsInChildren<AchievementRendererController>());
		// Rows are sorted by descending local y, which gives their order from top to bottom in the
		// drag panel.
		rows.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
		Assert.Equal(new[] { "Rune Reader", "First Blood", "Drill Sergeant", "Over-Achiever", "Beast Watcher", "City Founder", "Humbled" },
			rows.ConvertAll(r => r.Title.text).ToArray());
		Assert.Equal("3/8", ac.AchieveCountLabel.text);
		Assert.Equal("Grow Rome to 200 citizens.", rows[5].Desc.text);
		Assert.False(player.achievements.isAchievementNew("First Blood"));
	}

	[Fact]
	public void AnEarnedAchievementPopsUpOnceAndStaysOffSteam()
	{
		SystemMenuController menu = Menu();
		List<string> log = new List<string>();
		// The handler is removed in finally so a failing test never leaves it attached to the
		// static event for later tests.
		EngineHost.Logged += log.Add;
		player.stats.addCount("defeats", 1);
		player.achievements.CompareAchievementsToStats();
		try
		{
			// 105 frames of 0.1 seconds give 10.5 seconds of game time for the notice to appear
			// and the poll to empty.
			EngineHost.RunFrames(105, 0.1f);
		}
		finally
		{
			EngineHost.Logged -= log.Add;
		}
		AchievementRendererController notice = menu.transform.parent.Find("AchievementNotices/Container").GetComponentInChildren<AchievementRendererController>();
		Assert.Equal("Humbled", notice.Title.text);
		Assert.Empty(player.achievements.achievedSinceLastPoll);
		Assert.Contains(log, l => l.Contains("Steam not connected; achievement not sent: Humbled"));
		// Without a Steam connection the achievement is only logged, and the sync reports false.
		Assert.False(player.achievements.SyncSteamAchievements());
	}

	[Fact]
	public void TheCityProducesEachSecondUpToTheGranarysCap()
	{
		DataTests.NewWorld();
		DataTests.StartGame();
		// Farm at level 2 with one farm worker, plus a level-1 foundry, while food starts at 90
		// and no granary is built.
		player.getBuilding(BuildingTypes.FARM).buildingLevel = 2;
		player.getBuilding(BuildingTypes.FOUNDRY).buildingLevel = 1;
		player.workers[Strings.WORKER_FARM] = 1;
		player.foodOwned = 90;
		// Nine frames are 0.9 seconds, short of a one-second tick, so nothing is produced yet.
		EngineHost.RunFrames(9, 0.1f);
		Assert.Equal(90, player.foodOwned);
		EngineHost.RunFrames(2, 0.1f);
		// After 1.1 seconds a single tick has added 4 food and 1 ore.
		Assert.Equal(new[] { 94, 1, 20 }, new[] { player.foodOwned, player.oreOwned, player.woodOwned });
		EngineHost.RunFrames(30, 0.1f);
		// Three more ticks would bring food to 106, but without a granary it is capped at 100.
		Assert.Equal(100, player.foodOwned);
		player.getBuilding(BuildingTypes.GRANARY).buildingLevel = 1;
		// A level-1 granary raises the cap, so the next tick adds 4 and food reaches 104.
		EngineHost.RunFrames(10, 0.1f);
		Assert.Equal(104, player.foodOwned);
	}

	[Fact]
	public void EachLevelCostsItsSheetRowUpToLevelFive()
	{
		PlayerInfo city = new PlayerInfo();
		BuildingInfo armory = city.getBuilding(BuildingTypes.ARMORY);
		List<int> population = new List<int>();
		for (int level = 0; level < 5; level++)
		{
			BuildingUpgradeCosts costs = armory.getUpgradeCosts();
			population.Add(costs.population);
			city.triadsOwned = costs.coins;
			city.woodOwned = costs.wood;
			city.oreOwned = costs.ore;
			// One citizen short must fail; at level 0 this sets the population to -1 against a
			// cost of 0.
			city.cityPopulation = costs.population - 1;
			Assert.False(city.canPlayerLevelUpBuilding(BuildingTypes.ARMORY));
			city.cityPopulation = costs.population;
			city.oreOwned = costs.ore - 1;
			Assert.False(city.canPlayerLevelUpBuilding(BuildingTypes.ARMORY));
			city.oreOwned = costs.ore;
			city.upgradeBuilding(BuildingTypes.ARMORY);
			Assert.Equal(level + 1, armory.buildingLevel);
			// The upgrade spends coins, wood and ore down to zero and leaves the population at its
			// cost.
			Assert.Equal(new[] { 0, 0, 0, costs.population }, new[] { city.triadsOwned, city.woodOwned, city.oreOwned, city.cityPopulation });
		}
		// The sheet's Population column, not its Ore column (equal at level 2).
		Assert.Equal(new[] { 0, 20, 50, 100, 150 }, population);
		// A chained assignment gives all four resources 100000, more than any row needs.
		city.triadsOwned = city.woodOwned = city.oreOwned = city.cityPopulation = 100000;
		// Beyond level 5 there is no cost row, so the check is false and upgradeBuilding leaves
		// the level at 5.
		Assert.Null(armory.getUpgradeCosts());
		Assert.False(city.canPlayerLevelUpBuilding(BuildingTypes.ARMORY));
		city.upgradeBuilding(BuildingTypes.ARMORY);
		Assert.Equal(5, armory.buildingLevel);
		// At 5 per Armory level, level 5 stores 25 Catapults.
		Assert.Equal(25, city.getArmoryInventoryAllowed("Catapult"));
	}

	[Fact]
	public void EquippingStaysInsideTheBarAndMovesAnItemAlreadyOnIt()
	{
		GameDataManager data = GameDataManager.Instance();
		InventoryManager inv = new InventoryManager();
		// Gear slot 6 and troop slot 2 are outside the bar and are ignored, as is a NONE slot
		// type.
		inv.equipInSlot(data.gearData[0], 6, SLOT_TYPE.GEAR);
		inv.equipInSlot(data.troopData[0], 2, SLOT_TYPE.TROOP);
		inv.equipInSlot(data.spellData[0], 0, SLOT_TYPE.NONE);
		Assert.Null(inv.getEquippedItem(6, SLOT_TYPE.GEAR));
		Assert.Null(inv.getEquippedItem(2, SLOT_TYPE.TROOP));

		inv.equipInSlot(data.gearData[0], 0, SLOT_TYPE.GEAR);
		// Equipping the same Catapult in slot 3 moves it there and empties slot 0, instead of
		// placing a copy.
		inv.equipInSlot(data.gearData[0], 3, SLOT_TYPE.GEAR);
		Assert.Null(inv.getEquippedItem(0, SLOT_TYPE.GEAR));
		Assert.Equal("Catapult", inv.getEquippedItem(3, SLOT_TYPE.GEAR).name);
		// A null item clears the slot.
		inv.equipInSlot(null, 3, SLOT_TYPE.GEAR);
		Assert.Null(inv.getEquippedItem(3, SLOT_TYPE.GEAR));
	}
}
