// Stands in for NGUI's UIWidget (NGUI 2.x): the base of labels, sprites and textures. It holds
// colour, alpha and texture; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = new Color(1f, 1f, 1f, 1f);
	Texture mTexture;

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>The colour's alpha, unclamped as in NGUI.</summary>
	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	/// <summary>As NGUI's UITexture: scales the widget to its texture's size in pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		if (mTexture != null)
			transform.localScale = new Vector3(mTexture.width, mTexture.height, 1f);
	}
}
