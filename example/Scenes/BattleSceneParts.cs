using UnityEngine;

/// <summary>
/// The battle's objects around the board: lanes with their spawners and the castle, the HUD, the
/// quest manager and its banner, the battle bar, the system menu and the battle tutorial; the prefabs they instantiate.
/// </summary>
public static class BattleSceneParts
{
	public static void Add(BattleFieldLogic bfl)
	{
		// Lanes: the castle, three spawners and the prefabs the field instantiates.
		GameObject lanes = new GameObject("Lanes");
		MobLaneManager lm = lanes.AddComponent<MobLaneManager>();
		// The field runs along x beyond the board, under the camera: castle on the left, spawners on the right.
		lm.Castle = MainScene.Child(lanes, "Castle").transform;
		lm.Castle.position = new Vector3(-0.5f, 0, 9);
		lm.SpawnerScripts = new LaneSpawner[3];
		GameObject mob = EngineHost.NewPrefab("Prefabs/Mob");
		mob.AddComponent<MobController>();
		for (int i = 0; i < 3; i++)
		{
			lm.SpawnerScripts[i] = MainScene.Child(lanes, "Spawner" + i).AddComponent<LaneSpawner>();
			lm.SpawnerScripts[i].MobPrefab = mob;
			lm.SpawnerScripts[i].transform.position = new Vector3(7.5f, 0, 8 + i);
		}
		GameObject missile = EngineHost.NewPrefab("Prefabs/Missile");
		MissileController mc = missile.AddComponent<MissileController>();
		mc.AirParticle = Blank("Air"); mc.VoidParticle = Blank("Void"); mc.EarthParticle = Blank("Earth");
		mc.WaterParticle = Blank("Water"); mc.FireParticle = Blank("Fire");
		mc.OnHitAirParticle = Blank("HitAir"); mc.OnHitVoidParticle = Blank("HitVoid"); mc.OnHitEarthParticle = Blank("HitEarth");
		mc.OnHitWaterParticle = Blank("HitWater"); mc.OnHitFireParticle = Blank("HitFire");
		lm.MissilePrefab = missile;
		lm.LootPrefab = EngineHost.NewPrefab("Prefabs/Loot");
		lm.LootPrefab.AddComponent<LootController>();
		lm.LootPrefab.AddComponent<BoxCollider>();
		OneShot(EngineHost.NewPrefab("Prefabs/pfx/CollectLoot"));
		GameObject troop = EngineHost.NewPrefab("Prefabs/Troop");
		troop.AddComponent<Animator>();
		troop.AddComponent<AnimatorController>();

		// HUD with the tower's HP and the floating labels.
		GameObject hudObj = new GameObject("BattleHUD");
		BattleHUD hud = hudObj.AddComponent<BattleHUD>();
		hud.TowerHPLabel = MainScene.Child(hudObj, "TowerHP").AddComponent<UILabel>();
		hud.DamageLabelPrefab = EngineHost.NewPrefab("Prefabs/UI/DamageLabel");
		hud.DamageLabelPrefab.AddComponent<UILabel>();
		hud.DamageLabelPrefab.AddComponent<FloatingDamageLabelController>();

		// Quest manager and its banner.
		GameObject questObj = new GameObject("QuestManager");
		QuestManager qm = questObj.AddComponent<QuestManager>();
		GameObject questUIObj = MainScene.Child(hudObj, "QuestUI");
		UIQuestManager qui = questUIObj.AddComponent<UIQuestManager>();
		qui.QuestPanel = MainScene.Child(questUIObj, "QuestPanel").AddComponent<UIPanel>();
		qui.QuestName = MainScene.Child(qui.QuestPanel.gameObject, "QuestName").AddComponent<UILabel>();
		qui.QuestDescription = MainScene.Child(qui.QuestPanel.gameObject, "QuestDescription").AddComponent<UILabel>();
		qui.QuestSprite = MainScene.Child(qui.QuestPanel.gameObject, "QuestSprite").AddComponent<UISprite>();
		qui.QuestTimerPanel = MainScene.Child(qui.QuestPanel.gameObject, "QuestTimer").AddComponent<UIPanel>();
		qui.QuestTimerPanel.clipRange = new Vector4(0, 0, 200, 20);
		qm.questUI = qui;

		AddBattleBar("Prefabs/UI/");

		// The global manager (when the battle is the first scene), the system menu (Surrender,
		// Restart) and the tutorial popup it loads.
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddSystemMenu();
		MainScene.AddTutorialPanel("Battle", 2);

		bfl.LaneManager = lm;
		bfl.battleHUD = hud;
		bfl.questManager = qm;
	}


	static GameObject Blank(string name)
	{
		GameObject pfx = EngineHost.NewPrefab("Prefabs/pfx/Missile" + name);
		return name.StartsWith("Hit") ? OneShot(pfx) : pfx;
	}

	/// <summary>A one-shot effect removes itself a second after it is placed, as its particles end.</summary>
	static GameObject OneShot(GameObject pfx)
	{
		TimedObjectDestruct timer = pfx.AddComponent<TimedObjectDestruct>();
		timer.timeLeft = 1f;
		timer.initSet = true;
		return pfx;
	}

	/// <summary>The battle bar: 6 gear, 6 spell and 2 troop slots from the slot prefabs under the folder.</summary>
	public static void AddBattleBar(string prefabFolder)
	{
		GameObject barObj = new GameObject("BattleBar");
		BattleBarController bar = barObj.AddComponent<BattleBarController>();
		bar.GearButtonsPanel = MainScene.Child(barObj, "GearButtons").AddComponent<UIPanel>();
		bar.SpellButtonsPanel = MainScene.Child(barObj, "SpellButtons").AddComponent<UIPanel>();
		bar.TroopsButtonsPanel = MainScene.Child(barObj, "TroopButtons").AddComponent<UIPanel>();
		bar.GearButton = SlotButton(prefabFolder + "GearButton", true);
		bar.SpellButton = SlotButton(prefabFolder + "SpellButton", false);
		bar.TroopButton = SlotButton(prefabFolder + "TroopButton", true);
	}

	/// <summary>A bar slot: button message, slot controller with sprite and labels (a count for gear and troops, which are spent), cooldown and the drag parts.</summary>
	static GameObject SlotButton(string path, bool counted)
	{
		GameObject b = EngineHost.NewPrefab(path);
		b.AddComponent<BoxCollider>();
		b.AddComponent<UIButtonMessage>();
		SpellTroopGearButtonController c = b.AddComponent<SpellTroopGearButtonController>();
		c.sprite = MainScene.Child(b, "Sprite").AddComponent<UISprite>();
		c.label = MainScene.Child(b, "Label").AddComponent<UILabel>();
		if (counted) c.gearCountLabel = MainScene.Child(b, "Count").AddComponent<UILabel>();
		b.AddComponent<CooldownController>();
		b.AddComponent<UIDragObject>();
		b.AddComponent<DropTarget>();
		b.AddComponent<DraggableObject>();
		return b;
	}
}
