// Stands in for NGUI's UITooltip (NGUI 2.x, with this game's getInstance): the one tooltip of the
// scene. ShowText puts the text on its label and shows it (alpha 1); null or empty hides it (alpha 0).
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	protected static UITooltip mInstance;

	public Camera uiCamera;
	public UILabel text;

	void Awake() { mInstance = this; }

	void OnDestroy() { if (mInstance == this) mInstance = null; }

	public static UITooltip getInstance() { return mInstance; }

	public static void ShowText(string tooltipText)
	{
		if (mInstance == null || mInstance.text == null) return;
		bool show = !string.IsNullOrEmpty(tooltipText);
		if (show) mInstance.text.text = tooltipText;
		mInstance.text.alpha = show ? 1f : 0f;
	}
}
