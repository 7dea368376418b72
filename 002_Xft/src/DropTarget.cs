using UnityEngine;

/// <summary>
/// A battle-bar slot that equips the item of a slot of its type dropped on it (NGUI sends
/// OnDrop with the dragged object).
/// </summary>
public class DropTarget : TOEMonoBehavior
{
	void OnDrop(GameObject dropped)
	{
		SpellTroopGearButtonController target = GetComponent<SpellTroopGearButtonController>();
		SpellTroopGearButtonController source = dropped.GetComponent<SpellTroopGearButtonController>();
		DraggableObject drag = dropped.GetComponent<DraggableObject>();
		if(!enabled || source == null || target == null || source == target || (drag != null && (!drag.enabled || drag.isLocked))
			|| source.equippedItem == null || source.slotType != target.slotType)
		{
			return;
		}
		getPlayerData().inventory.equipInSlot(source.equippedItem, target.slotNumber, target.slotType);
		BattleBarController.updateButtonView(target.slotType);
	}
}
