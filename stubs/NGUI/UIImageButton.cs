// Stands in for NGUI's UIImageButton (NGUI 2.x): enabled is its collider's state, as in NGUI, so a disabled
// button (collider off) takes no clicks or presses, and one without a collider is never enabled; nothing is drawn.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled
	{
		get { Collider col = collider; return col != null && col.enabled; }
		set { Collider col = collider; if (col != null) col.enabled = value; }
	}
}
