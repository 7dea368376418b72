// Stands in for NGUI's UIAnchor (NGUI 2.x): holds the screen side the object is anchored to; nothing
// is laid out.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { Left, Right }

	public Side side;
}
