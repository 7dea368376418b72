using UnityEngine;

/// <summary>
/// A battle-bar slot that can be dragged onto another slot (see DropTarget); an empty slot is
/// locked and carries nothing.
/// </summary>
public class DraggableObject : MonoBehaviour
{
	public bool isLocked { get; private set; }

	public void LockEquipped(bool b)
	{
		isLocked = b;
	}
}
