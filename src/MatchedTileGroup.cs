using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Tiles of one rune value matched together: runs of three or more in a row or column that share tiles.</summary>
public class MatchedTileGroup
{
	public List<Match3TileScript> tiles = new List<Match3TileScript>();
	public bool playerMatchedGroup;
	public string groupValue;
	
	public int getAllCount()
	{
		return tiles.Count;
	}
	
	/// <summary>By count; five tiles that bend are an L (the crossing tile ends both runs) or a T.</summary>
	public TILE_GROUP_SHAPE getNormalShape()
	{
		int count = tiles.Count;
		if(count < 3) return TILE_GROUP_SHAPE.MATCHNULL;
		if(count == 3) return TILE_GROUP_SHAPE.MATCH3;
		if(count == 4) return TILE_GROUP_SHAPE.MATCH4;
		if(count == 6) return TILE_GROUP_SHAPE.MATCH6;
		if(count == 7) return TILE_GROUP_SHAPE.MATCH7;
		if(count >= 8) return TILE_GROUP_SHAPE.MATCH8PLUS;
		int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
		foreach(Match3TileScript t in tiles)
		{
			minX = Math.Min(minX, t.gridX); maxX = Math.Max(maxX, t.gridX);
			minY = Math.Min(minY, t.gridY); maxY = Math.Max(maxY, t.gridY);
		}
		if(minX == maxX || minY == maxY) return TILE_GROUP_SHAPE.MATCH5;
		// The column run's x and the row run's y meet at the crossing tile.
		int colX = tiles.FindAll(t => t.gridX == minX).Count >= 3 ? minX : (tiles.FindAll(t => t.gridX == maxX).Count >= 3 ? maxX : -1);
		int rowY = tiles.FindAll(t => t.gridY == minY).Count >= 3 ? minY : (tiles.FindAll(t => t.gridY == maxY).Count >= 3 ? maxY : -1);
		return (colX >= 0 && rowY >= 0) ? TILE_GROUP_SHAPE.MATCH5L : TILE_GROUP_SHAPE.MATCH5T;
	}
}
