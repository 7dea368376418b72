// Stands in for NGUI's UIPanel (NGUI 2.x): holds the panel's alpha and clip rectangle; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	/// <summary>Clamped to 0..1, as NGUI does.</summary>
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>Clip centre x, y and size z, w.</summary>
	public Vector4 clipRange { get; set; }
}
