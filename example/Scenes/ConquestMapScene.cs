using UnityEngine;

/// <summary>
/// The conquest map: the tower popup (TowerInfoPopupController with its panel and labels), a tower
/// for each level and the infinity tower, and the battle bar with its 6 gear, 6 spell and 2 troop slot prefabs.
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
		popup.HeaderLabel = MainScene.Child(popupObj, "Header").AddComponent<UILabel>();
		popup.LevelInfoLabel = MainScene.Child(popupObj, "LevelInfo").AddComponent<UILabel>();

		// A tower for each level of LevelData, and the infinity tower on level 51, whose level rules
		// (TileCorruptor and the others) are the ones that read the infinity floor.
		GameObject towers = new GameObject("Towers");
		for (int i = 1; i <= new LevelData().LEVELS.Count; i++)
		{
			Tower(towers, "Tower_" + i, i, popup);
		}
		Tower(towers, "InfinityTower", 51, popup).isInfinityTower = true;

		BattleSceneParts.AddBattleBar("Prefabs/Conquest/");
	}

	/// <summary>A tower: its place on the map (rows of eight before the camera, the infinity tower last), its collider
	/// and its script with the level set.</summary>
	static ConquestTower Tower(GameObject parent, string name, int level, TowerInfoPopupController popup)
	{
		int place = parent.transform.childCount;
		GameObject go = MainScene.Child(parent, name);
		go.transform.localPosition = new Vector3((place % 8 - 3.5f) * 1.5f, (3 - place / 8) * 1.5f, 10f);
		go.AddComponent<BoxCollider>();
		ConquestTower tower = go.AddComponent<ConquestTower>();
		tower.level = level;
		tower.InfoPopup = popup;
		return tower;
	}
}
