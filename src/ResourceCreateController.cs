using UnityEngine;

/// <summary>
/// A building's popup: its info panel, its upgrade panel, its items as icons in the middle panel, and an icon's
/// costs in the right panel when it is clicked.
/// </summary>
public class ResourceCreateController : TOEMonoBehavior
{
	public BuildingHUDManager hudManager;
	public GameObject MiddlePanelContainer;
	public ResourceIconDisplay ResourceIconDisplay;
	public RightPanelController rightPanel;
	public LeftPanelController leftPanel;

	private BuildingInfo building;

	/// <summary>
	/// The Town Hall lists its workers and troops, the Armory and Blacksmith the gear, the Library
	/// the spells; the resource buildings show their info panel only.
	/// </summary>
	public void setBaseData(BuildingTypes type)
	{
		building = getPlayerData().getBuilding(type);
		rightPanel.setBuildingInfo(building);
		leftPanel.setBuildingInfo(building);

		if (type == BuildingTypes.TOWN_HALL)
		{
			TownHallController townHall = GetComponent<TownHallController>();
			townHall.rcc = this;
			townHall.middleDisplayTroopsAndWorkers();
		}
		else if (type == BuildingTypes.ARMORY || type == BuildingTypes.BLACKSMITH)
		{
			addIcons(getGameData().gearData);
		}
		else if (type == BuildingTypes.LIBRARY)
		{
			addIcons(getGameData().spellData);
		}
	}

	/// <summary>
	/// Rows of five icons, 62 units apart, as the Town Hall lays its troops out; an item above the
	/// building's level is locked.
	/// </summary>
	private void addIcons(ItemInfo[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			GameObject obj = NGUITools.AddChild(MiddlePanelContainer, ResourceIconDisplay.gameObject);
			ResourceIconDisplay icon = obj.GetComponent<ResourceIconDisplay>();
			icon.setItemData(items[i]);
			icon.setDisplayState(building.buildingLevel < items[i].tierUnlocked ? RESOURCE_ICON_DISPLAY_STATE.LOCKED : RESOURCE_ICON_DISPLAY_STATE.NORMAL);
			obj.transform.localPosition = new Vector3(-125 + (i % 5) * 62, 15 - (i / 5) * 63, -5);
		}
	}

	public void ResourceIconClicked(ResourceIconDisplay icon)
	{
		rightPanel.setData(icon.itemData, building);
	}
}
