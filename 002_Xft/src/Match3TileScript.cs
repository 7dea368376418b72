using System;
using UnityEngine;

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
	public void setType(Match3.TILE_TYPES type) { throw new NotImplementedException(); }
	public bool isNeighbor(Match3TileScript other) { throw new NotImplementedException(); }
	public void setSpecialValue(string value, bool b) { throw new NotImplementedException(); }
	public bool isAffected(string effect) { throw new NotImplementedException(); }
}
