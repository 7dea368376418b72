using System;
using UnityEngine;

/// <summary>Shows a tile on its sprite: the rune or special name, then the type when not normal (e.g. "fire_frozen").</summary>
public class TileStateDisplay : MonoBehaviour
{
	public void updateDisplay(Match3TileScript tile)
	{
		string name = String.IsNullOrEmpty(tile.specialValue) ? tile.tileValue : tile.specialValue;
		if(tile.tileType != Match3.TILE_TYPES.NORMAL)
		{
			name += "_" + tile.tileType.ToString().ToLower();
		}
		GetComponent<UISprite>().spriteName = name;
	}
}
