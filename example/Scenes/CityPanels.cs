using UnityEngine;

/// <summary>
/// The city's simple building panel (LeftPanelController: info, one upgrade button). It sits
/// under the HUD so that its level-up reaches BuildingHUDManager. The building info, unit-cost
/// and Town Hall views live in HomeCityScene's building popups.
/// </summary>
public static class CityPanels
{
	public static void Add(Transform uiRoot)
	{
		GameObject panel = new GameObject("LeftPanel");
		panel.transform.parent = uiRoot.Find("HUD");
		LeftPanelController left = panel.AddComponent<LeftPanelController>();
		left.headerLabel = MainScene.Child(panel, "Header").AddComponent<UILabel>();
		left.midSectionLabel = MainScene.Child(panel, "Info").AddComponent<UILabel>();
		left.bottomLabel = MainScene.Child(panel, "Bottom").AddComponent<UILabel>();
		GameObject button = MainScene.Button(panel, "UpgradeButton", panel, "OnUpgradeBuilding");
		button.AddComponent<UIImageButton>();
		MainScene.Child(button, "Label").AddComponent<UILabel>().text = "Upgrade";
	}

}
