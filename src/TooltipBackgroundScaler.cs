using UnityEngine;

/// <summary>
/// Sits on a tooltip's background sprite and widens it to the label's text: charWidth is a
/// character's width as a share of the font size (the label's x scale), plus padding.
/// </summary>
public class TooltipBackgroundScaler : MonoBehaviour
{
	public UILabel label;
	public float charWidth = .5f;
	public float padding = 20f;

	public void ResetBackgroundScale()
	{
		Vector3 scale = transform.localScale;
		scale.x = label.text.Length * label.transform.localScale.x * charWidth + padding;
		transform.localScale = scale;
	}
}
