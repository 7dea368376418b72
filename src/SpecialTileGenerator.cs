/*
 * Turns large matches into special tiles. The shape of the match picks a special tile name. That
 * tile replaces the incoming tile at the first tile of the group, or one higher up its column when
 * special tiles already sit there.
 */
using System;
using UnityEngine;

public class SpecialTileGenerator : LevelLogicBase
{
	public override void PlayerTilesMatched(MatchedTileGroup tileGroup)
	{
		Match3TileManagerScript tMan = TilesManager;
		// Shape map: MATCH4 gives triad, MATCH5 treasure, MATCH5L or MATCH5T heal, MATCH6 small
		// bomb and MATCH7 ultra bomb; MATCH8PLUS gives ultra bomb only for player-matched groups,
		// and every other shape spawns nothing.
		TILE_GROUP_SHAPE normalShape = tileGroup.getNormalShape();
		
		
		string specialTileName = null;
		if(normalShape == TILE_GROUP_SHAPE.MATCH4)
		{
			specialTileName = Strings.SPECIAL_TILE_TRIAD;
		}
		else if(normalShape == TILE_GROUP_SHAPE.MATCH5)
		{
			specialTileName = Strings.SPECIAL_TILE_TREASURE;
		}
		else if(normalShape == TILE_GROUP_SHAPE.MATCH5L || normalShape == TILE_GROUP_SHAPE.MATCH5T)
		{
			specialTileName = Strings.SPECIAL_TILE_HEAL;
		}
		else if(normalShape == TILE_GROUP_SHAPE.MATCH6)
		{
			specialTileName = Strings.SPECIAL_TILE_SMALL_BOMB;
		}
		else if(normalShape == TILE_GROUP_SHAPE.MATCH7)
		{
			specialTileName = Strings.SPECIAL_TILE_ULTRA_BOMB;
		}
		else if(normalShape == TILE_GROUP_SHAPE.MATCH8PLUS && tileGroup.playerMatchedGroup == true)
		{
			specialTileName = Strings.SPECIAL_TILE_ULTRA_BOMB;
		}
		
		if(specialTileName != null)
		{
			
			GameObject spawnTileObj = tMan.currentTileSet.getSpecialTileByName(specialTileName);
			Match3TileScript tile = tileGroup.tiles[0];
			
			// Avoids replacing a tile that already carries a special value.
			Match3TileScript droppinInTile = findNonSpecialDroppingIn(tile.gridX, tile.gridY);
			if(droppinInTile != null)
			{
				tile = droppinInTile;
			}
			
			Match3TileScript spawnTile = spawnTileObj.GetComponent<Match3TileScript>();
			
			spawnTile.setSpecialValue(specialTileName, true);
			tMan.replaceIncomingTile(spawnTileObj, tile.gridX, tile.gridY);
			
		}
		
	}
	
	/// <summary>
	/// Walks up the column (gy + 1) past tiles that have a special value and returns the first one
	/// without. If the walk leaves the board or reaches an empty cell, it returns the last special
	/// tile instead. E.g. a special tile at (3,2) under a plain one at (3,3) gives (3,3). A start
	/// that is out of range or empty gives null, and the caller keeps its own tile.
	/// </summary>
	private Match3TileScript findNonSpecialDroppingIn(int gx, int gy)
	{
		Match3TileManagerScript tMan = BattleFieldLogic.instance.tilesManager;
		if(gx < 0 || gy < 0 || gx >= tMan.gameBoardWidth || gy >= tMan.gameBoardHeight)
		{
			return null;
		}
		
		Match3TileScript tile = tMan.boardTiles[gx, gy];
		if(tile == null)
		{
			return null;
		}
		
		if(tile.specialValue != null && tile.specialValue != String.Empty)
		{
			Match3TileScript ret = findNonSpecialDroppingIn(gx, gy + 1);
			if(ret == null)
			{
				return tile;
			}
			return ret;
		}
		
		return tile;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
