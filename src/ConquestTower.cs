using UnityEngine;

/// <summary>
/// A tower of the conquest map (its collider takes the mouse): hovering it shows its level in the
/// tower popup, leaving it fades the popup out, and a click starts the battle of its level, an
/// Infinity Tower run for the infinity tower.
/// </summary>
public class ConquestTower : TOEMonoBehavior
{
	public int level = 1;
	public bool isInfinityTower;
	public TowerInfoPopupController InfoPopup;

	void OnMouseEnter()
	{
		InfoPopup.setLevelData(getGameData().getLevelInfo(level));
	}

	void OnMouseExit()
	{
		InfoPopup.setLevelData(null);
	}

	void OnMouseDown()
	{
		getGM().selectedLevel = level;
		getGM().selectedInfinityTower = isInfinityTower;
		getGM().LoadLevel(Strings.SCENE_BATTLE);
	}
}
