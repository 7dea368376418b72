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
		popup.HeaderLabel = MainScene.Child(popupObj, "Header").AddComponent<UILabel>();
		popup.LevelInfoLabel = MainScene.Child(popupObj, "LevelInfo").AddComponent<UILabel>();

		BattleSceneParts.AddBattleBar("Prefabs/Conquest/");
	}
}
