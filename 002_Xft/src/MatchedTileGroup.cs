using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchedTileGroup
{
	public List<Match3TileScript> tiles;
	public bool playerMatchedGroup;
	public string groupValue;
	public int getAllCount() { throw new NotImplementedException(); }
	public TILE_GROUP_SHAPE getNormalShape() { throw new NotImplementedException(); }
}
