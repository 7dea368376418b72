using UnityEngine;

/// <summary>
/// The conquest map: the tower popup (TowerInfoPopupController with its panel and labels) and the
/// battle bar with its 6 gear, 6 spell and 2 troop slot prefabs.
/// </summary>
public static class ConquestMapScene
{
	public static void Build()
	{
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddSystemMenu();
		MainScene.AddTutorialPanel("ConquestMap", 1);
		MainScene.AddCamera("Main Camera");

		GameObject popupObj = new GameObject("TowerInfoPopup");
		TowerInfoPopupController popup = popupObj.AddComponent<TowerInfoPopupController>();
		popup.InfoPanel = popupObj.AddComponent<UIPanel>();
		popup.HeaderLabel = Child(popupObj, "Header").AddComponent<UILabel>();
		popup.LevelInfoLabel = Child(popupObj, "LevelInfo").AddComponent<UILabel>();

		GameObject barObj = new GameObject("BattleBar");
		BattleBarController bar = barObj.AddComponent<BattleBarController>();
		bar.GearButtonsPanel = Child(barObj, "GearButtons").AddComponent<UIPanel>();
		bar.SpellButtonsPanel = Child(barObj, "SpellButtons").AddComponent<UIPanel>();
		bar.TroopsButtonsPanel = Child(barObj, "TroopButtons").AddComponent<UIPanel>();
		bar.GearButton = SlotButton("Prefabs/Conquest/GearButton");
		bar.SpellButton = SlotButton("Prefabs/Conquest/SpellButton");
		bar.TroopButton = SlotButton("Prefabs/Conquest/TroopButton");
	}

	/// <summary>A bar slot: button message, slot controller with sprite and labels, cooldown and the drag parts.</summary>
	static GameObject SlotButton(string path)
	{
		GameObject b = EngineHost.NewPrefab(path);
		b.AddComponent<UIButtonMessage>();
		SpellTroopGearButtonController c = b.AddComponent<SpellTroopGearButtonController>();
		c.sprite = Child(b, "Sprite").AddComponent<UISprite>();
		c.label = Child(b, "Label").AddComponent<UILabel>();
		c.gearCountLabel = Child(b, "Count").AddComponent<UILabel>();
		b.AddComponent<CooldownController>();
		b.AddComponent<UIDragObject>();
		b.AddComponent<DropTarget>();
		b.AddComponent<DraggableObject>();
		return b;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
