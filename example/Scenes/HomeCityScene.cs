using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home city: camera, the HUD (counters, build bar, building popups, policy window, lots) and
/// the citizens' regions with the prefabs the citizens are built from.
/// </summary>
public static class HomeCityScene
{
	public static void Build()
	{
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddCamera("Main Camera").transform.position = new Vector3(0f, 1f, -10f);

		// The tutorial popup tells "_GameLogic" that it closed; the HUD's popups send level-ups upwards to it.
		GameObject logic = new GameObject("_GameLogic");
		logic.AddComponent<Cheats_ControlGameSpeed>();
		BuildHUD(logic);
		// After the HUD, so that an Escape closing the HUD's modal is not heard by the system menu too.
		MainScene.AddSystemMenu();
		MainScene.AddTutorialPanel("HomeCity", 1);
		MainScene.AddTutorialPanel("Policies", 1);

		BuildCitizenPrefabs();
		BuildRegions();
	}

	static void BuildHUD(GameObject logic)
	{
		GameObject hudGo = MainScene.Child(logic, "HUD");
		BuildingHUDManager hud = logic.AddComponent<BuildingHUDManager>();
		hud.UIHUD = hudGo;
		hud.CityNameLabel = MainScene.Child(hudGo, "CityName").AddComponent<UILabel>();
		hud.TriadsDisplay = Counter(hudGo, "Triads");
		hud.FoodDisplay = Counter(hudGo, "Food");
		hud.LumberDisplay = Counter(hudGo, "Lumber");
		hud.OreDisplay = Counter(hudGo, "Ore");
		hud.PopulationDisplay = Counter(hudGo, "Population");

		hud.BuildBarPanel = MainScene.Child(hudGo, "BuildBar").AddComponent<UIPanel>();
		// At the bottom of the screen, below the city, so a click on the bar is not over a citizen.
		hud.BuildBarPanel.transform.localPosition = new Vector3(0f, -4f, 0f);
		GameObject button = EngineHost.NewPrefab("Prefabs/City/BuildBarButton");
		button.AddComponent<BoxCollider>();
		button.AddComponent<ButtonUI>();
		MainScene.Child(button, "Label").AddComponent<UILabel>();
		hud.BuildBarButtonRef = button;

		hud.PolicyPopupButton = MainScene.Button(hudGo, "PolicyButton", logic, "ShowPolicyWindow");
		// The policy window and notice are modals (a TOEMonoBehavior), so Escape closes them.
		hud.PolicyPopup = PolicyPopup();
		hud.PolicyNotify = EngineHost.NewPrefab("Prefabs/City/PolicyNotify");
		hud.PolicyNotify.AddComponent<TOEMonoBehavior>();
		MainScene.Child(hud.PolicyNotify, "Label").AddComponent<UILabel>().text = "A policy awaits your decision";
		MainScene.Button(hud.PolicyNotify, "OpenButton", logic, "ShowPolicyWindow");

		BuildRightPanelViews();
		hud.BuildingProductionResourcesPop = Popup("BuildingProductionResourcesPop", false);
		hud.BuildingResearchPop = Popup("BuildingResearchPop", false);
		hud.BuildingItemPurchasePop = Popup("BuildingItemPurchasePop", true);

		GameObject arrow = EngineHost.NewPrefab("Prefabs/Tutorial/ConquestArrow");
		arrow.AddComponent<ConquestArrowBounce>().ArrowObject = MainScene.Child(arrow, "Arrow").transform;

		List<GameObject> lots = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject lot = new GameObject("Lot" + i);
			lot.SetActive(false);
			lots.Add(lot);
		}
		logic.AddComponent<CityManager>().lots = lots.ToArray();
	}

	/// <summary>The policy window: event, text and question labels, and a clickable label per answer slot.</summary>
	static GameObject PolicyPopup()
	{
		GameObject pop = EngineHost.NewPrefab("Prefabs/City/PolicyPopup");
		PolicyPopupController ppc = pop.AddComponent<PolicyPopupController>();
		ppc.EventLabel = MainScene.Child(pop, "Event").AddComponent<UILabel>();
		ppc.TextLabel = MainScene.Child(pop, "Text").AddComponent<UILabel>();
		ppc.QuestionLabel = MainScene.Child(pop, "Question").AddComponent<UILabel>();
		ppc.AnswerLabels = new UILabel[5];
		for (int i = 0; i < ppc.AnswerLabels.Length; i++)
		{
			GameObject answer = MainScene.Button(pop, "Answer" + (i + 1), pop, "OnAnswerClicked");
			ppc.AnswerLabels[i] = answer.AddComponent<UILabel>();
		}
		return pop;
	}

	/// <summary>
	/// A building popup: the left panel (LeftPanelController: the building's info and one upgrade button, which builds
	/// a building not built yet), its items in the middle panel with the item detail beside them, and the right panel for
	/// the building's info and an item's costs. Its level-up goes upwards to the HUD's BuildingHUDManager.
	/// </summary>
	static GameObject Popup(string name, bool townHall)
	{
		GameObject pop = EngineHost.NewPrefab("Prefabs/City/" + name);
		ResourceCreateController rcc = pop.AddComponent<ResourceCreateController>();
		if (townHall)
		{
			pop.AddComponent<TownHallController>();
		}
		GameObject left = MainScene.Child(pop, "LeftPanel");
		rcc.leftPanel = left.AddComponent<LeftPanelController>();
		rcc.leftPanel.headerLabel = MainScene.Child(left, "Header").AddComponent<UILabel>();
		rcc.leftPanel.midSectionLabel = MainScene.Child(left, "Info").AddComponent<UILabel>();
		rcc.leftPanel.bottomLabel = MainScene.Child(left, "Bottom").AddComponent<UILabel>();
		GameObject upgrade = MainScene.Button(left, "UpgradeButton", left, "OnUpgradeBuilding");
		MainScene.ImageButton(upgrade);
		MainScene.Child(upgrade, "Label").AddComponent<UILabel>().text = "Upgrade";
		rcc.MiddlePanelContainer = MainScene.Child(pop, "MiddlePanel");
		rcc.ResourceIconDisplay = Icon(EngineHost.NewPrefab("Prefabs/City/ResourceIcon"));

		BuildingRightPanelItemDetail detail = rcc.MiddlePanelContainer.AddComponent<BuildingRightPanelItemDetail>();
		detail.slideOutPanel = MainScene.Child(pop, "ItemDetail").transform;
		detail.bigDisplayItem = Icon(MainScene.Child(detail.slideOutPanel.gameObject, "BigItem"));
		detail.bigDisplayItem.displayOnly = true;
		detail.itemName = MainScene.Child(detail.slideOutPanel.gameObject, "ItemName").AddComponent<UILabel>();
		detail.itemDesc = MainScene.Child(detail.slideOutPanel.gameObject, "ItemDesc").AddComponent<UILabel>();
		detail.selectorItem = MainScene.Child(pop, "Selector").AddComponent<UISprite>();

		rcc.rightPanel = MainScene.Child(pop, "RightPanel").AddComponent<RightPanelController>();
		rcc.rightPanel.BuildingDisplayInfo = infoPanel;
		rcc.rightPanel.UnitCostDisplay = costPanel;
		return pop;
	}

	static GameObject infoPanel, costPanel;

	/// <summary>The right panel's two views: a building's info and upgrade costs, an item's costs.</summary>
	static void BuildRightPanelViews()
	{
		infoPanel = EngineHost.NewPrefab("Prefabs/City/BuildingInfoDisplay");
		BuildingInfoDisplayController info = infoPanel.AddComponent<BuildingInfoDisplayController>();
		info.UpgradeSection = MainScene.Child(infoPanel, "UpgradeSection");
		info.headerLabel = MainScene.Child(infoPanel, "Header").AddComponent<UILabel>();
		info.midSectionLabel = MainScene.Child(infoPanel, "Info").AddComponent<UILabel>();
		info.bottomLabel = MainScene.Child(infoPanel, "Bottom").AddComponent<UILabel>();
		info.OreCost = Counter(info.UpgradeSection, "OreCost");
		info.WoodCost = Counter(info.UpgradeSection, "WoodCost");
		info.PopCost = Counter(info.UpgradeSection, "PopCost");
		info.TriadCost = Counter(info.UpgradeSection, "TriadCost");
		info.UpgradeLabel = MainScene.Child(info.UpgradeSection, "UpgradeLabel").AddComponent<UILabel>();
		GameObject buy = MainScene.Button(info.UpgradeSection, "BuyButton", infoPanel, "OnUpgradeBuilding");
		MainScene.ImageButton(buy);
		info.BuyButtonlabel = MainScene.Child(buy, "Label").AddComponent<UILabel>();
		info.enoughOre = MainScene.Child(info.UpgradeSection, "NoOre").AddComponent<UISprite>();
		info.enoughWood = MainScene.Child(info.UpgradeSection, "NoWood").AddComponent<UISprite>();
		info.enoughPop = MainScene.Child(info.UpgradeSection, "NoPop").AddComponent<UISprite>();
		info.enoughCoin = MainScene.Child(info.UpgradeSection, "NoCoin").AddComponent<UISprite>();

		costPanel = EngineHost.NewPrefab("Prefabs/City/UnitCostInfo");
		UnitCostInfoController cost = costPanel.AddComponent<UnitCostInfoController>();
		cost.DescriptionLabel = MainScene.Child(costPanel, "Description").AddComponent<UILabel>();
		cost.ItemNameLabel = MainScene.Child(costPanel, "ItemName").AddComponent<UILabel>();
		cost.CostTypeLabel = MainScene.Child(costPanel, "CostType").AddComponent<UILabel>();
		cost.UnitCostsContainer = MainScene.Child(costPanel, "Costs").transform;
		cost.bigDisplayItem = Icon(MainScene.Child(costPanel, "BigItem"));
		cost.bigDisplayItem.displayOnly = true;
		cost.UnitCostsRenderer = EngineHost.NewPrefab("Prefabs/City/UnitCostRenderer");
		cost.UnitCostsRenderer.AddComponent<UnitCostRendererController>();
		MainScene.Child(cost.UnitCostsRenderer, "Sprite").AddComponent<UISprite>();
		MainScene.Child(cost.UnitCostsRenderer, "Label").AddComponent<UILabel>();
	}

	/// <summary>An item icon: its sprite, count, hover and lock indicators and a collider for clicks.</summary>
	static ResourceIconDisplay Icon(GameObject go)
	{
		go.AddComponent<BoxCollider>();
		ResourceIconDisplay icon = go.AddComponent<ResourceIconDisplay>();
		icon.sprite = MainScene.Child(go, "Sprite").AddComponent<UISprite>();
		icon.selectedIndicator = MainScene.Child(go, "Selected").AddComponent<UISprite>();
		icon.IndicatorLocked = MainScene.Child(go, "Locked").AddComponent<UISprite>();
		icon.ItemCount = MainScene.Child(go, "Count").AddComponent<UILabel>();
		return icon;
	}

	/// <summary>
	/// The citizen (collider for hovering, the animations its actions name, head hook for bubbles
	/// and plate), the body parts of the citizen data, the thought bubble and the shared name plate.
	/// </summary>
	static void BuildCitizenPrefabs()
	{
		CitizenDataManager data = GameDataManager.Instance().citizenDataManager;
		GameObject citizen = EngineHost.NewPrefab("Prefabs/CitizensTroops/Citizen");
		citizen.AddComponent<Citizen>();
		BoxCollider box = citizen.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		Animation anim = citizen.AddComponent<Animation>();
		foreach (CITIZEN_ACTION action in System.Enum.GetValues(typeof(CITIZEN_ACTION)))
		{
			CitizenActionInfo info = data.GetCitizenActionInfo(action.ToString());
			if (info != null)
			{
				anim.AddClip(new AnimationClip(info.animationName, 1f), info.animationName);
			}
		}
		foreach (CitizenBodyPartInfo part in data.getCitizenBuilder().INFO)
		{
			EngineHost.NewPrefab(part.prefab);
		}
		GameObject head = MainScene.Child(citizen, "head root");
		head.AddComponent<hookObject>().hookName = "head root";
		head.transform.localPosition = new Vector3(0f, 1.8f, 0f);

		GameObject bubble = EngineHost.NewPrefab("Prefabs/CitizensTroops/ThoughtBubble");
		bubble.AddComponent<ThoughtBubble>();
		bubble.AddComponent<FaceCamera>();
		MainScene.Child(bubble, "Label").AddComponent<UILabel>();

		GameObject plate = EngineHost.NewPrefab("Prefabs/CitizensTroops/NamePlate");
		plate.AddComponent<UIPanel>();
		UILabel label = MainScene.Child(plate, "Label").AddComponent<UILabel>();
		MainScene.Child(plate, "Background").AddComponent<TooltipBackgroundScaler>().label = label;
	}

	/// <summary>
	/// Every culture has the plaza (three walkers, two paths) and the market (an idler and a talker);
	/// the elemental city adds two portals.
	/// </summary>
	static void BuildRegions()
	{
		GameObject managerGo = new GameObject("CitizenManager");
		CitizenManager manager = managerGo.AddComponent<CitizenManager>();
		RegionContainer container = managerGo.AddComponent<RegionContainer>();
		manager.regionContainer = container;

		CitizenRegion plaza = Region<CitizenRegion>("Plaza", new Vector3(0f, 0f, 0f),
			new[] { CITIZEN_ACTION.WALKING, CITIZEN_ACTION.WALKING, CITIZEN_ACTION.WALKING },
			Path(new Vector3(-3f, 0f, 0f), new Vector3(3f, 0f, 0f)), Path(new Vector3(0f, 0f, -2f), new Vector3(0f, 0f, 2f)));
		CitizenRegion market = Region<CitizenRegion>("Market", new Vector3(6f, 0f, 0f),
			new[] { CITIZEN_ACTION.IDLE, CITIZEN_ACTION.TALKING },
			Path(new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f)), Path(new Vector3(0f, 0f, 1f), new Vector3(2f, 0f, 1f)));
		PortalRegion portalA = Region<PortalRegion>("PortalA", new Vector3(-6f, 0f, 0f),
			new[] { CITIZEN_ACTION.WALKING },
			Path(new Vector3(0f, 0f, 2f), new Vector3(0f, 0f, 0f)), Path(new Vector3(-2f, 0f, 2f), new Vector3(2f, 0f, 2f)));
		PortalRegion portalB = Region<PortalRegion>("PortalB", new Vector3(-6f, 0f, 6f),
			new[] { CITIZEN_ACTION.WALKING },
			Path(new Vector3(0f, 0f, 2f), new Vector3(0f, 0f, 0f)), Path(new Vector3(-2f, 0f, 2f), new Vector3(2f, 0f, 2f)));

		List<CultureRegions> cultures = new List<CultureRegions>();
		foreach (CITIZEN_CITY_TYPE_REQ culture in System.Enum.GetValues(typeof(CITIZEN_CITY_TYPE_REQ)))
		{
			CultureRegions entry = new CultureRegions();
			entry.cultureType = culture;
			entry.regions = (culture == CITIZEN_CITY_TYPE_REQ.ELEMENTAL) ? new[] { plaza, market, portalA, portalB } : new[] { plaza, market };
			cultures.Add(entry);
		}
		container.regions = cultures.ToArray();
	}

	/// <summary>
	/// A region filled with one citizen per position, each with its action, walking the given
	/// paths. Unity's serializer gives a scene object's lists; here the builder does. A portal is
	/// its own teleporter and carries the portal's particle system.
	/// </summary>
	static T Region<T>(string name, Vector3 position, CITIZEN_ACTION[] actions, params Pather.Path[] paths) where T : CitizenRegion
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		FlyPath_Multiple fly = go.AddComponent<FlyPath_Multiple>();
		fly.paths = System.Array.ConvertAll(paths, p => new FlyPathEntry { path = p });
		T region = go.AddComponent<T>();
		region.regionPopulation = new List<Citizen>();
		region._overwriteRegions = new List<CitizenRegion>();
		region.Min_Pop = region.Max_Pop = actions.Length;
		region.regionPositions = new CitizenRegionPosition[actions.Length];
		for (int i = 0; i < actions.Length; i++)
		{
			region.regionPositions[i] = new CitizenRegionPosition { position = new Vector3(i, 0f, 0f), preferredAction = actions[i], walkSpeed = 2f };
		}
		PortalRegion portal = region as PortalRegion;
		if (portal != null)
		{
			portal.teleporter = portal;
			portal.Portal = MainScene.Child(go, "Portal").AddComponent<ParticleSystem>();
			portal.Portal.playOnAwake = false;
			// The stand-in plays a particle system as it is added, before this value is set.
			portal.Portal.Stop();
		}
		return region;
	}

	public static Pather.Path Path(params Vector3[] points)
	{
		Pather.Path path = new Pather.Path();
		path.points.AddRange(points);
		return path;
	}

	static ResourceDisplayItem Counter(GameObject parent, string name)
	{
		GameObject go = MainScene.Child(parent, name);
		ResourceDisplayItem item = go.AddComponent<ResourceDisplayItem>();
		item.valueDisplay = go.AddComponent<UILabel>();
		return item;
	}

}
