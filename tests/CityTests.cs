/*
 * Builds the home city scene through the engine host and checks its citizens, portals, HUD,
 * building popups, policy flow and thought bubbles. NewCity resets the shared world, static flags
 * and the random seed, builds the city, optionally marks its tutorial viewed, and sets a culture
 * through SetCulture. Citizens only act once the test steps the engine. Tests then step in fixed
 * DT frames and read components found by name, using reflection to reach private fields where a
 * state has no public entry. Game data and statics are shared, so every city test starts with
 * NewCity.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The home city built by HomeCityScene: its HUD, popups and citizens.</summary>
public class CityTests
{
	/// <summary>
	/// Fixed frame time: 30 frames make three seconds.
	/// </summary>
	const float DT = 0.1f;

	/// <summary>A fresh city of the given culture and culture value, its citizens not yet started.</summary>
	static PlayerInfo NewCity(string culture, int cultureValue, bool tutorial = false)
	{
		DataTests.NewWorld();
		// A fixed seed makes citizen placement, timings and thoughts repeat from run to run.
		UnityEngine.Random.seed = 7;
		// Citizen's private static name-plate flag outlives scenes, so it is reset to false before
		// each city is built.
		typeof(Citizen).GetField("aNamePlateIsUp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		TOEMonoBehavior.currentModal = null;
		TOEMonoBehavior.IS_MODAL_ON = false;
		TOEMonoBehavior.isGamePaused = false;
		GlobalManagerSetup.RegisterPrefab();
		EngineHost.SceneBuilder = s => Scenes.Build(s);
		Application.LoadLevel(Strings.SCENE_CITY);
		PlayerInfo player = TOEMonoBehavior.GLOBAL_MANAGER.playerData;
		// Passing tutorial true leaves the city's tutorial to show.
		if (!tutorial) player.setTutorialViewed(Strings.SCENE_CITY);
		// The culture is set after the load but before any step, so the city's first update
		// already sees it.
		SetCulture(player, culture, cultureValue);
		return player;
	}

	/// <summary>
	/// Locks the culture, then makes the first policy's first answer worth value in that culture
	/// alone and zero in the others, and records that answer as decided. For example, Elemental
	/// 3000 gives elementalValue 3000 and 0 for republic, martial and druidic. A null culture
	/// returns early, leaving the city with no locked culture and no decisions. The edits change
	/// the shared policy data itself.
	/// </summary>
	static void SetCulture(PlayerInfo player, string culture, int value)
	{
		player.policies.lockedCulture = culture;
		if (culture == null) return;
		StaticPolicyData policy = GameDataManager.Instance().policyData[0];
		StaticPolicyAnswer answer = policy.answers[0];
		answer.republicValue = culture == "Republic" ? value : 0;
		answer.elementalValue = culture == "Elemental" ? value : 0;
		answer.martialValue = answer.druidicValue = 0;
		player.policies.decisions.Add(new PolicyDecision { policyName = policy.policyName, policyAnswer = 0 });
	}

	static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static List<Citizen> Citizens(CitizenRegion region)
	{
		// Collects the active citizens anywhere under the region, including those nested more
		// deeply.
		return new List<Citizen>(region.GetComponentsInChildren<Citizen>());
	}

	[Fact]
	public void RepublicCityFillsARegionAndReleasesItsWalkersApart()
	{
		// A republic value of 2500 is expected to fill the plaza within one step.
		NewCity("Republic", 2500);
		EngineHost.Step(DT);
		CitizenRegion plaza = Find<CitizenRegion>("Plaza");
		Assert.True(CitizenManager.citySet);
		Assert.True(plaza.RegionFull);

		List<Citizen> walkers = Citizens(plaza);
		// Records, for each walker, the time in seconds since the loop began at which it first has
		// an action.
		Dictionary<Citizen, float> released = new Dictionary<Citizen, float>();
		for (float t = 0; t < 12f; t += DT)
		{
			foreach (Citizen c in walkers)
			{
				if (!released.ContainsKey(c) && c.currentAction != null) released[c] = t;
				// They walk at their place's speed, 2 in this scene.
				if (c.GetComponent<PokkaFlight>() != null) Assert.Equal(2f, c.GetComponent<PokkaFlight>().speed);
			}
			EngineHost.Step(DT);
		}
		List<float> times = new List<float>(released.Values);
		times.Sort();
		// Exactly three walkers are released within twelve seconds, each 2.5 to 5.5 seconds after
		// the one before, allowing one frame either way.
		Assert.Equal(3, times.Count);
		for (int i = 1; i < times.Count; i++)
			Assert.InRange(times[i] - times[i - 1], 2.5f - DT, 5.5f + DT);
	}

	[Fact]
	public void AnIdleNeighbourJoinsATwoCitizenActionAndBothPerformIt()
	{
		NewCity("Republic", 0);
		EngineHost.RunFrames(3, DT);
		List<Citizen> market = Citizens(Find<CitizenRegion>("Market"));
		Assert.Equal(2, market.Count);
		// Both citizens share the very same action object, and it lists both as confirmed.
		Assert.Same(market[0].currentAction, market[1].currentAction);
		Assert.Equal(CITIZEN_ACTION.TALKING, market[0].currentAction.action);
		Assert.Equal(2, market[0].currentAction.confirmedCitizens.Count);
		foreach (Citizen c in market)
		{
			Assert.True(c.GetComponent<Animation>().IsPlaying("talk"));
			Assert.True(c.isOnScreen);
		}
	}

	[Fact]
	public void DestroyingTheCitizensOfARegionEndsItsQueuedWalkersAndActions()
	{
		NewCity("Republic", 0);
		EngineHost.RunFrames(3, DT);
		CitizenRegion plaza = Find<CitizenRegion>("Plaza"), market = Find<CitizenRegion>("Market");
		Assert.NotNull(market.GetComponent<CitizenActionHandler>());
		// Walkers with no action are still waiting to be released.
		List<Citizen> queued = Citizens(plaza).FindAll(c => c.currentAction == null);
		Assert.NotEmpty(queued);
		plaza.DestroyAllCitizens();
		market.DestroyAllCitizens();
		// Ten seconds is longer than any release gap seen above, so a pending release would have
		// fired by now.
		EngineHost.RunFrames(100, DT);
		Assert.Empty(Citizens(plaza));
		// The walkers that waited to be released are not set walking once destroyed.
		Assert.True(queued.TrueForAll(c => c.currentAction == null));
		// The market's action handler goes with its citizens, and the static destroyAllActions
		// flag is false again afterwards.
		Assert.Null(market.GetComponent<CitizenActionHandler>());
		Assert.False(CitizenActionHandler.destroyAllActions);
	}

	[Fact]
	public void HoveringACitizenShowsItsNamePlate()
	{
		NewCity("Republic", 0);
		EngineHost.RunFrames(2, DT);
		Citizen ctzn = Citizens(Find<CitizenRegion>("Market"))[0];
		// The mouse is placed on the screen point one unit above the citizen's position.
		EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(ctzn.transform.position + new Vector3(0f, 1f, 0f)));
		EngineHost.RunFrames(2, DT);
		// Citizen holds one shared name-plate manager statically.
		Assert.NotNull(Citizen.NameplateManager);
		Assert.Equal(ctzn.cName, Citizen.NameplateManager._label.text);
		Assert.Equal(1f, Citizen.NameplateManager._panel.alpha);

		// Moving the mouse to the screen corner hides the plate within two frames.
		EngineHost.SetMousePosition(new Vector3(0f, 0f, 0f));
		EngineHost.RunFrames(2, DT);
		Assert.Equal(0f, Citizen.NameplateManager._panel.alpha);
	}

	/// <summary>
	/// Only Elemental cities open portals: 4000 gives Duo, 3000 gives Solo and 2999 stays Inactive,
	/// so Solo begins at exactly 3000. A Republic city at 4000 stays Inactive. An inactive portal's
	/// component is disabled.
	/// </summary>
	[Theory]
	[InlineData("Elemental", 4000, PortalRegion.PortalState.Duo)]
	[InlineData("Elemental", 3000, PortalRegion.PortalState.Solo)]
	[InlineData("Elemental", 2999, PortalRegion.PortalState.Inactive)]
	[InlineData("Republic", 4000, PortalRegion.PortalState.Inactive)]
	public void PortalsOpenByCultureValueInElementalCitiesOnly(string culture, int value, PortalRegion.PortalState state)
	{
		NewCity(culture, value);
		PortalRegion portal = Find<PortalRegion>("PortalA");
		EngineHost.RunFrames(3, DT);
		Assert.Equal(state, portal.portalState);
		Assert.Equal(state != PortalRegion.PortalState.Inactive, portal.enabled);
	}

	[Fact]
	public void ADuoPortalSendsItsWalkerThroughToTheOtherPortal()
	{
		NewCity("Elemental", 4000);
		EngineHost.Step(DT);
		Citizen walker = Citizens(Find<PortalRegion>("PortalA"))[0];
		PortalRegion other = Find<PortalRegion>("PortalB");
		// Allows up to twelve seconds for the walker to be moved under PortalB.
		for (int i = 0; i < 120 && walker.transform.parent != other.transform; i++)
			EngineHost.Step(DT);
		Assert.Equal(other.transform, walker.transform.parent);
		// The walker is also listed in PortalB's population, not just parented there.
		Assert.Contains(walker, other.regionPopulation);
	}

	/// <summary>Clicks a building's build-bar button with the left mouse button; returns the popup opened.</summary>
	static ResourceCreateController ClickBuildBar(string building)
	{
		// A left-button press and release, each stepped once, come before the button's OnClick is
		// sent.
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step(DT);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step(DT);
		// Every build-bar button whose val matches receives OnClick. The popup is then looked up
		// under HUD and is null if none opened.
		foreach (ButtonUI b in GameObject.Find("BuildBar").GetComponentsInChildren<ButtonUI>())
			if (b.val == building) b.SendMessage("OnClick");
		return GameObject.Find("HUD").GetComponentInChildren<ResourceCreateController>();
	}

	[Fact]
	public void TheHUDCountsThePlayersResources()
	{
		PlayerInfo player = NewCity(null, 0);
		// Set after the load, so the next step must refresh the HUD labels from the player data.
		player.triadsOwned = 120;
		player.oreOwned = 7;
		EngineHost.Step(DT);
		Assert.Equal("120", Find<ResourceDisplayItem>("Triads").valueDisplay.text);
		Assert.Equal("7", Find<ResourceDisplayItem>("Ore").valueDisplay.text);
		Assert.Equal(player.cityName, Find<UILabel>("CityName").text);
	}

	[Fact]
	public void TheFarmsBuildBarButtonOpensItsPopupWithItsInfo()
	{
		PlayerInfo player = NewCity(null, 0);
		EngineHost.Step(DT);
		ResourceCreateController popup = ClickBuildBar(Strings.BUILDING_FARM);
		Assert.NotNull(popup);
		// The popup is tied to the scene's BuildingHUDManager on _GameLogic.
		Assert.Same(Find<BuildingHUDManager>("_GameLogic"), popup.hudManager);
		BuildingInfo farm = player.getBuilding(BuildingTypes.FARM);
		BuildingInfoDisplayController info = popup.GetComponentInChildren<BuildingInfoDisplayController>();
		Assert.Equal(farm.purpose, info.headerLabel.text);
		Assert.Equal(farm.getInfoString(), info.midSectionLabel.text);
		// The farm popup's middle panel holds no resource icons.
		Assert.Empty(popup.MiddlePanelContainer.GetComponentsInChildren<ResourceIconDisplay>());

		ClickBuildBar(Strings.BUILDING_LIBRARY);
		EngineHost.Step(DT);
		// Opening another building's popup replaces the farm's, leaving a single popup under HUD.
		Assert.Single(GameObject.Find("HUD").GetComponentsInChildren<ResourceCreateController>());
	}

	[Fact]
	public void TheTownHallShowsItsUnitsAndAClickedIconShowsItsCosts()
	{
		PlayerInfo player = NewCity(null, 0);
		EngineHost.Step(DT);
		ResourceCreateController popup = ClickBuildBar(Strings.BUILDING_TOWNHALL);
		GameDataManager data = TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager;
		ResourceIconDisplay[] icons = popup.MiddlePanelContainer.GetComponentsInChildren<ResourceIconDisplay>();
		// One icon for each worker and each troop.
		Assert.Equal(data.workerData.Length + data.troopData.Length, icons.Length);

		// OnPress(true) on the first icon fills both the cost panel and the right-hand detail with
		// that item.
		icons[0].OnPress(true);
		UnitCostInfoController costs = popup.GetComponentInChildren<UnitCostInfoController>();
		Assert.Equal(icons[0].itemData.name, costs.ItemNameLabel.text);
		Assert.Equal("Per Unit Costs:", costs.CostTypeLabel.text);
		Assert.Equal(icons[0].itemData.name, popup.GetComponentInChildren<BuildingRightPanelItemDetail>().itemName.text);
	}

	[Fact]
	public void TheLibraryListsSpellsLockedAboveItsLevel()
	{
		PlayerInfo player = NewCity(null, 0);
		EngineHost.Step(DT);
		ResourceCreateController popup = ClickBuildBar(Strings.BUILDING_LIBRARY);
		SpellInfo[] spells = TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager.spellData;
		ResourceIconDisplay[] icons = popup.MiddlePanelContainer.GetComponentsInChildren<ResourceIconDisplay>();
		Assert.Equal(spells.Length, icons.Length);
		int level = player.getBuilding(BuildingTypes.LIBRARY).buildingLevel;
		for (int i = 0; i < icons.Length; i++)
			Assert.Equal(level < spells[i].tierUnlocked ? RESOURCE_ICON_DISPLAY_STATE.LOCKED : RESOURCE_ICON_DISPLAY_STATE.NORMAL, icons[i].currentState);
		icons[0].OnPress(true);
		// Spells show a research cost, whereas town-hall units show a per-unit cost.
		Assert.Equal("Research Cost:", popup.GetComponentInChildren<UnitCostInfoController>().CostTypeLabel.text);
	}

	[Fact]
	public void TheLibraryAtLevelOneOpensAllLotsAndShowsTheConquestArrowOnce()
	{
		PlayerInfo player = NewCity(null, 0);
		EngineHost.Step(DT);
		BuildingHUDManager hud = Find<BuildingHUDManager>("_GameLogic");
		// Every lot starts hidden in a new city.
		foreach (GameObject lot in hud.GetComponent<CityManager>().lots)
			Assert.False(lot.activeSelf);
		// Enough of every resource for the library upgrade.
		player.triadsOwned = player.woodOwned = player.oreOwned = player.cityPopulation = 100000;
		// The upgrade button on the library popup's left panel raises the library to level 1,
		// which opens every lot.
		ClickBuildBar(Strings.BUILDING_LIBRARY).GetComponentInChildren<LeftPanelController>().transform.FindChild("UpgradeButton").gameObject.SendMessage("OnClick");
		BuildingInfo library = player.getBuilding(BuildingTypes.LIBRARY);
		Assert.Equal(1, library.buildingLevel);
		foreach (GameObject lot in hud.GetComponent<CityManager>().lots)
			Assert.True(lot.activeSelf);
		hud.onBuildingLevelUp(library);
		// Called directly after the upgrade click; Single checks that only one arrow exists,
		// whatever the click added.
		ConquestArrowBounce bounce = Assert.Single(hud.GetComponentsInChildren<ConquestArrowBounce>());
		Assert.Same(bounce.transform, bounce.ArrowObject.parent);
		EngineHost.RunFrames(3, DT);
		// After three frames the arrow is at local y -17 with a non-zero x offset.
		Assert.Equal(-17f, bounce.ArrowObject.localPosition.y);
		Assert.NotEqual(0f, bounce.ArrowObject.localPosition.x);
		// They stay open when the city is loaded again.
		Application.LoadLevel(Strings.SCENE_CITY);
		EngineHost.Step(DT);
		foreach (GameObject lot in Find<CityManager>("_GameLogic").lots)
			Assert.True(lot.activeSelf);
	}

	/// <summary>A city back from its first won battle: the policies tutorial shows; its Close button is clicked.</summary>
	static PlayerInfo CityWithItsTutorialClosed()
	{
		PlayerInfo player = NewCity(null, 0);
		// One won level is counted, making the policies tutorial and notice due.
		player.stats.addCount("levels", 1);
		// The policies tutorial waits for the city: a battle shows none.
		player.setTutorialViewed("Battle");
		Assert.Null(player.getSceneTutorial(Strings.SCENE_BATTLE));
		EngineHost.RunFrames(2, DT);
		// Two frames bring up the popup, found by its clone name.
		Assert.Equal("Policies", Find<TutorialPopupController>("TutorialPopup(Clone)").getTutName());
		GameObject.Find("TutorialPopup(Clone)").transform.Find("CloseButton").SendMessage("OnClick");
		EngineHost.Step(DT);
		return player;
	}

	[Fact]
	public void TheNoticeShowsAfterTheTutorialWhileAPolicyIsUnansweredEscapeClosesItAndThePolicyButtonOpensTheWindow()
	{
		PlayerInfo player = CityWithItsTutorialClosed();
		Assert.Null(GameObject.Find("TutorialPopup(Clone)"));
		Assert.NotNull(GameObject.Find("PolicyNotify(Clone)"));
		// The first Escape closes the notice only; the next opens the system menu.
		for (int i = 0; i < 2; i++)
		{
			Assert.Null(GameObject.Find("SystemMenu"));
			EngineHost.SetKey(KeyCode.Escape, true);
			EngineHost.Step(DT);
			EngineHost.SetKey(KeyCode.Escape, false);
			EngineHost.RunFrames(3, DT);
			// The notice stays gone on both passes through the loop.
			Assert.Null(GameObject.Find("PolicyNotify(Clone)"));
		}
		Assert.NotNull(GameObject.Find("SystemMenu"));
		GameObject.Find("PolicyButton").SendMessage("OnClick");
		// PolicyButton opens the window immediately, without a step.
		Assert.NotNull(GameObject.Find("PolicyPopup(Clone)"));

		// Answering the pending policy directly makes the button disappear on the next step.
		player.policies.decisions.Add(new PolicyDecision { policyName = GameDataManager.Instance().policyData[0].policyName, policyAnswer = 0 });
		EngineHost.Step(DT);
		Assert.Null(GameObject.Find("PolicyButton"));
	}

	[Fact]
	public void TheNoticeOpensThePolicyWindowAndAnAnswerIsDecidedItsResultShownAndTheWindowClosed()
	{
		PlayerInfo player = CityWithItsTutorialClosed();
		GameObject.Find("PolicyNotify(Clone)").transform.Find("OpenButton").SendMessage("OnClick");
		EngineHost.Step(DT);
		Assert.Null(GameObject.Find("PolicyNotify(Clone)"));
		PolicyPopupController window = Find<PolicyPopupController>("PolicyPopup(Clone)");
		StaticPolicyData taxes = GameDataManager.Instance().policyData[0];
		Assert.Equal(new[] { taxes.eventName, taxes.policyText, "Question 1", taxes.answers[1].answer },
			new[] { window.EventLabel.text, window.TextLabel.text, window.QuestionLabel.text, window.AnswerLabels[1].text });
		// The fourth answer label is inactive for this policy.
		Assert.False(window.AnswerLabels[3].gameObject.activeSelf);

		// The save file is named after the city: Rome gives pf_rome.t2d under the persistent data
		// path.
		player.cityName = "Rome";
		string save = System.IO.Path.Combine(Application.persistentDataPath, "pf_rome.t2d");
		// The file must not exist beforehand, so its appearance shows the answer was saved.
		Assert.False(System.IO.File.Exists(save));
		window.AnswerLabels[1].SendMessage("OnClick");
		EngineHost.Step(DT);
		Assert.True(System.IO.File.Exists(save));
		Assert.Null(GameObject.Find("PolicyPopup(Clone)"));
		// Answer 1 is recorded as the only decision and locks the martial culture.
		Assert.Equal(1, Assert.Single(player.policies.decisions).policyAnswer);
		Assert.Equal(Strings.CITY_CULTURE_MARTIAL, player.policies.lockedCulture);
		ConfirmationPopupController result = Find<ConfirmationPopupController>("ConfirmationPopup(Clone)");
		// A confirmation popup shows the answer's result text, and OK closes it on the next step.
		Assert.Equal(taxes.answers[1].resultText, result.Message.text);
		result.OKClicked();
		EngineHost.Step(DT);
		Assert.Null(GameObject.Find("ConfirmationPopup(Clone)"));
	}

	[Fact]
	public void TheCultureLocksOnceEveryAskedPolicyIsAnsweredToTheHighestValueAboveZeroAndStays()
	{
		// Level 3 beaten: both policies asked, so no lock until the forest is answered too; then
		// elemental 4000 wins over martial 1000.
		PlayerInfo city = new PlayerInfo();
		// Three won levels make both policies asked.
		city.stats.addCount("levels", 3);
		city.policies.answerPolicy("Taxes", 2);
		Assert.Null(city.policies.lockedCulture);
		city.policies.answerPolicy("Forest", 1);
		Assert.Equal(Strings.CITY_CULTURE_ELEMENTAL, city.policies.lockedCulture);

		// Only the taxes asked: martial locks, and stays when the forest later makes the city druidic.
		city = new PlayerInfo();
		city.stats.addCount("levels", 1);
		city.policies.answerPolicy("Taxes", 1);
		Assert.Equal(Strings.CITY_CULTURE_MARTIAL, city.policies.lockedCulture);
		// Three more levels make the forest policy asked as well.
		city.stats.addCount("levels", 3);
		city.policies.answerPolicy("Forest", 0);
		Assert.Equal(Strings.CITY_CULTURE_MARTIAL, city.policies.lockedCulture);

		// An answer worth nothing in any culture locks none.
		StaticPolicyAnswer rich = GameDataManager.Instance().policyData[0].answers[0];
		// This edits the shared data of the Taxes policy's answer 0.
		rich.republicValue = rich.elementalValue = 0;
		city = new PlayerInfo();
		city.policies.answerPolicy("Taxes", 0);
		Assert.Null(city.policies.lockedCulture);
	}

	[Fact]
	public void NowAndThenAnOnScreenCitizenThinksAThoughtThatLaterGoes()
	{
		NewCity("Republic", 0);
		// While paused, sixteen seconds pass without any bubble appearing.
		TOEMonoBehavior.isGamePaused = true;
		EngineHost.RunFrames(160, DT);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(ThoughtBubble)));
		TOEMonoBehavior.isGamePaused = false;
		ThoughtBubble bubble = null;
		// Once unpaused, a bubble must appear within another sixteen seconds.
		for (int i = 0; i < 160 && bubble == null; i++)
		{
			EngineHost.Step(DT);
			bubble = (ThoughtBubble)UnityEngine.Object.FindObjectOfType(typeof(ThoughtBubble));
		}
		Assert.NotNull(bubble);
		Assert.True(bubble.ctzn.bubble);
		Assert.Equal(bubble.thought.description, bubble.GetComponentInChildren<UILabel>().text);
		// The thought comes with a voice-over clip on the voice channel.
		Assert.StartsWith("Sounds/voice_over/", AudioSceneController.getController("voice").clip);
		// A popup holds the bubble up; the thinker, left alone in the city, gets no second one.
		foreach (Citizen c in UnityEngine.Object.FindObjectsOfType(typeof(Citizen)))
			if (c != bubble.ctzn) UnityEngine.Object.Destroy(c.gameObject);
		// With a modal up, eleven seconds pass; the bubble stays and is still the thinker's only
		// bubble.
		TOEMonoBehavior.IS_MODAL_ON = true;
		EngineHost.RunFrames(110, DT);
		Assert.True(bubble != null);
		Assert.Single(bubble.ctzn.GetComponentsInChildren<ThoughtBubble>());
		TOEMonoBehavior.IS_MODAL_ON = false;
		// With the modal gone, the bubble must vanish within 10.5 seconds.
		for (int i = 0; i < 105 && bubble != null; i++)
			EngineHost.Step(DT);
		// Unity's == makes the destroyed bubble compare equal to null, but the C# reference is
		// still held, so its ctzn can still be read.
		Assert.True(bubble == null);
		Assert.False(bubble.ctzn.bubble);
		// Its later thoughts differ.
		HashSet<string> said = new HashSet<string>();
		// Sixty more seconds of bubbles must show more than one distinct thought text.
		for (int i = 0; i < 600; i++)
		{
			EngineHost.Step(DT);
			foreach (ThoughtBubble b in UnityEngine.Object.FindObjectsOfType(typeof(ThoughtBubble)))
				said.Add(b.thought.description);
		}
		Assert.True(said.Count > 1);
	}

	[Fact]
	public void AWalkerDoneWalkingJoinsARegionWithRoomOrLeavesWhenAllAreFull()
	{
		NewCity("Elemental", 4000);
		EngineHost.Step(DT);
		CitizenRegion plaza = Find<CitizenRegion>("Plaza");
		Citizen walker = plaza.regionPopulation[0];
		// A walker that finishes its walk in its own region stays there, and the region remains
		// full.
		plaza.WalkCompleted(walker);
		Assert.Contains(walker, plaza.regionPopulation);
		Assert.True(plaza.RegionFull);

		plaza.RemoveCitizen(walker);
		// The walker is taken out of the plaza, and the plaza is capped at 2.
		plaza.Max_Pop = 2;
		// An emptied portal takes no walker from elsewhere.
		Find<PortalRegion>("PortalA").regionPopulation.Clear();
		// With no region taking the walker, it is destroyed by the next step, after which its
		// reference compares equal to null.
		CitizenManager.instance.FindNewRegion(walker);
		EngineHost.Step(DT);
		Assert.True(walker == null);
	}

	[Fact]
	public void ARegionGivesPathsApartAndRerollsAPathGivenUnderNineSecondsAgo()
	{
		NewCity("Republic", 0);
		EngineHost.Step(DT);
		CitizenRegion market = Find<CitizenRegion>("Market");
		Citizen ctzn = market.regionPopulation[0];
		PokkaFlight flight;
		float enter;
		Assert.True(market.WalkPathRequest(ctzn, out flight, out enter));
		// The first request succeeds but gives the walker no flight.
		Assert.Null(flight);

		// 4.6 seconds pass before the private path table is edited.
		EngineHost.RunFrames(46, DT);
		System.Collections.Hashtable used = (System.Collections.Hashtable)typeof(CitizenRegion).GetField("pathPopulation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(market);
		// path0 and path1 get 1 and 9 in the private pathPopulation table. The next request must
		// then pick path1, placing the walker on that path's first point.
		used["path0"] = 1f;
		used["path1"] = 9f;
		Assert.True(market.WalkPathRequest(ctzn, out flight, out enter));
		Assert.NotNull(flight);
		Assert.Equal(market.GetComponent<FlyPath_Multiple>().paths[1].path.points[0], ctzn.transform.localPosition);
		// A paused game holds the walker where it is.
		TOEMonoBehavior.isGamePaused = true;
		// Ten paused frames leave the walker on that point.
		EngineHost.RunFrames(10, DT);
		Assert.Equal(market.GetComponent<FlyPath_Multiple>().paths[1].path.points[0], ctzn.transform.localPosition);
	}

	[Fact]
	public void AnActionWithTooFewCitizensIsCancelledAndOneShortOfItsMaximumStartsWhenTheRoundsRunOut()
	{
		NewCity("Republic", 0);
		EngineHost.RunFrames(3, DT);
		CitizenRegion market = Find<CitizenRegion>("Market");
		Citizen a = market.regionPopulation[0], b = market.regionPopulation[1];
		// Both current actions are dropped, leaving the market's pair free.
		a.DestroyCurrentAction();
		b.DestroyCurrentAction();

		// A range of 3 to 3 needs three citizens, but the market has two, so sending requests
		// cancels the action and clears a's action.
		CitizenAction tooBig = new CitizenAction(a) { action = CITIZEN_ACTION.PROTEST, citizenCount_Range = new Vector2(3f, 3f) };
		a.currentAction = tooBig;
		market.BuildActionHandler(tooBig).SendRequests();
		Assert.Null(a.currentAction);

		// A protest takes 2 to 4: both of the market's two join, and it starts once its rounds are out.
		CitizenAction crowd = new CitizenAction(a) { retries = 1 };
		crowd.LoadAction(GameDataManager.Instance().citizenDataManager.GetCitizenActionInfo("PROTEST"));
		a.currentAction = crowd;
		// b joins at once, but the action starts only when its rounds run out: it is not playing
		// after 4.5 seconds and is playing after 5.5 seconds.
		market.BuildActionHandler(crowd).SendRequests();
		Assert.Same(crowd, b.currentAction);
		EngineHost.RunFrames(45, DT);
		Assert.False(a.GetComponent<Animation>().IsPlaying("protest"));
		EngineHost.RunFrames(10, DT);
		Assert.Same(crowd, a.currentAction);
		Assert.Same(crowd, b.currentAction);
		Assert.True(a.GetComponent<Animation>().IsPlaying("protest"));
	}
}
