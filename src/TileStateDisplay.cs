using System;
using UnityEngine;

/// <summary>Shows a tile on its sprite: the rune or special name, then the type when not normal (e.g. "fire_frozen"), then "_corrupt" on a corrupted rune.</summary>
public class TileStateDisplay : MonoBehaviour
{
	public void updateDisplay(Match3TileScript tile)
	{
		string name = String.IsNullOrEmpty(tile.specialValue) ? tile.tileValue : tile.specialValue;
		if(tile.tileType != Match3.TILE_TYPES.NORMAL)
		{
			name += "_" + tile.tileType.ToString().ToLower();
		}
		if(tile.isAffected(Strings.TILE_EFFECT_CORRUPT))
		{
			name += "_" + Strings.TILE_EFFECT_CORRUPT.ToLower();
		}
		GetComponent<UISprite>().spriteName = name;
	}
}
