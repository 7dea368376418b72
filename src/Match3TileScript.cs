using System;
using UnityEngine;

/// <summary>
/// One rune on the board: its cell, type (normal, locked, frozen, blocked), state and rune value.
/// A click goes to onClicked, which the tiles manager sets.
/// </summary>
public class Match3TileScript : MonoBehaviour
{
	public int gridX;
	public int gridY;
	public Match3.TILE_TYPES tileType;
	public Match3.TILE_STATE tileState;
	public Match3TileScript swappedWithTile;
	public string tileValue;
	public string specialValue;
	public bool ClickConsumeTile;
	public TileClickedHandler onClicked;
	
	void OnMouseDown()
	{
		if(onClicked != null)
		{
			onClicked(this);
		}
	}
	
	public void setType(Match3.TILE_TYPES type)
	{
		tileType = type;
		updateDisplay();
	}
	
	/// <summary>Shows the tile's present value and type on its TileStateDisplay, if it has one.</summary>
	public void updateDisplay()
	{
		TileStateDisplay disp = GetComponent<TileStateDisplay>();
		if(disp != null)
		{
			disp.updateDisplay(this);
		}
	}
	
	/// <summary>True for the four tiles that share an edge with this one.</summary>
	public bool isNeighbor(Match3TileScript other)
	{
		return other != null && Math.Abs(other.gridX - gridX) + Math.Abs(other.gridY - gridY) == 1;
	}
	
	/// <summary>Makes this a special rune; a consumable one is used up by a click instead of matching.</summary>
	public void setSpecialValue(string value, bool consumable)
	{
		specialValue = value;
		ClickConsumeTile = consumable;
	}
	
	public bool isAffected(string effect)
	{
		RuneAffectHandler raff = GetComponent<RuneAffectHandler>();
		return raff != null && raff.effects.Contains(effect);
	}
}
