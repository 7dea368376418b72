// Stands in for NGUI's UIDragObject (NGUI 2.x): lets the mouse drag an object; only switched on and
// off (enabled) by the game. Nothing is dragged here.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
}
