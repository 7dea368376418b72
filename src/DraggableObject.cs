using UnityEngine;

/// <summary>
/// A battle-bar slot's drag part (switched by BattleBarController.setGearUp); an empty slot is
/// locked.
/// </summary>
public class DraggableObject : MonoBehaviour
{
	public bool isLocked { get; private set; }

	public void LockEquipped(bool b)
	{
		isLocked = b;
	}
}
