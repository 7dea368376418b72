// Stands in for NGUI's UIDraggablePanel (NGUI 2.x): a scrolled panel. Nothing is dragged or scrolled
// here, so the panel always stands at its start position.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>Scrolls back to the start: the panel never leaves it in this stand-in.</summary>
	public void ResetPosition()
	{
	}
}
