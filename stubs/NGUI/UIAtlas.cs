// Stands in for NGUI's UIAtlas (NGUI 2.x): one texture holding many sprites, each a named pixel
// rectangle (outer) of the texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public Texture texture;
	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>The sprite of that name, or null.</summary>
	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}
