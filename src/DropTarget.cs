using UnityEngine;

/// <summary>
/// A battle-bar slot's drop part, switched on and off with its drag parts by
/// BattleBarController.setGearUp.
/// </summary>
public class DropTarget : MonoBehaviour
{
}
