// Stands in for NGUI's UIImageButton (NGUI 2.x): holds whether the button is enabled; nothing is drawn.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	bool mEnabled = true;

	public bool isEnabled { get { return mEnabled; } set { mEnabled = value; } }
}
