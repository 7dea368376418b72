using UnityEngine;

/// <summary>
/// The battle's heads-up display: the tower's HP and the floating labels over the field.
/// </summary>
public class BattleHUD : TOEMonoBehavior
{
	public GameObject DamageLabelPrefab;
	public UILabel TowerHPLabel;

	void Update()
	{
		BattleFieldLogic bfl = BattleFieldLogic.instance;
		if(TowerHPLabel != null && bfl != null && bfl.battleLevel != null)
		{
			TowerHPLabel.text = Mathf.Max(0, bfl.battleLevel.towerHP) + "/" + bfl.battleLevel.towerHPMax;
		}
	}

	/// <summary>A label with NGUI-coloured text at a world position.</summary>
	public FloatingDamageLabelController showBattlefieldLabel(Vector3 pos, string text)
	{
		GameObject go = Instantiate(DamageLabelPrefab, pos, Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		go.GetComponent<UILabel>().text = text;
		return go.GetComponent<FloatingDamageLabelController>();
	}
}
