/*
 * Keeps the effect names on a tile and switches its corrupt effect on or off, then has the tile
 * redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The effects (Strings.TILE_EFFECT_*) that lie on a tile.</summary>
public class RuneAffectHandler : MonoBehaviour
{
	public List<string> effects = new List<string>();
	
	public void setCorrupt(bool b)
	{
		// Removing before adding means a second call with true leaves no second corrupt entry.
		effects.Remove(Strings.TILE_EFFECT_CORRUPT);
		if(b)
		{
			effects.Add(Strings.TILE_EFFECT_CORRUPT);
		}
		GetComponent<Match3TileScript>().updateDisplay();
	}
}
