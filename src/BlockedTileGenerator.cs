/*
 * Grows blocked tiles across the board over time on levels 41–44, 46–49 and 51, and clears blocked
 * tiles that sit next to matches. Start picks a timing range and a first region, taken from the
 * layout's regions or from the whole board. Update adds up frame time, and each time the delay
 * runs out it does one of two things. It seeds one blocked tile in the current region, or it
 * spreads from a random blocked tile to a free orthogonal neighbour. When spreading finds nothing,
 * the next region may be drawn from regionsList, which loses each region once it is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockedTileGenerator : LevelLogicBase
{
	/// <summary>
	/// Seconds to wait before the next block step; -1 keeps the generator idle, which is what every
	/// level missing from the Start switch gets.
	/// </summary>
	public float nextBlockTime;
	public float currBlockTime;
	/// <summary>
	/// Lower and upper bound fed to the int overload of Random.Range, so each draw is a whole
	/// number of seconds and the upper bound is excluded.
	/// </summary>
	public int[] blockTimeRange;
	/// <summary>
	/// Row count passed to getBottomRowsXYWH when seeding; -1 means seed from any tile in the
	/// region.
	/// </summary>
	public int whichRowToStart;
	
	private Match3BoardLayout layout;
	/// <summary>
	/// Regions not used yet; a region is removed when it becomes current, so no region is chosen
	/// twice.
	/// </summary>
	private List<Rect> regionsList;
	
	private Rect currentRegion;
	
	void Start()
	{
		currBlockTime = 0;
		nextBlockTime = -1;
		whichRowToStart = -1;
		layout = battleLevel.gameBoardLayout;
		regionsList = new List<Rect>();
		// With no layout regions, the whole board is treated as a single region.
		if(layout.regions != null)
		{
			for(int i = 0; i <layout.regions.Length; ++i)
			{
				regionsList.Add(layout.regions[i]);
			}
		}
		else
		{
			regionsList.Add(new Rect(0, 0, layout.boardWidth, layout.boardHeight));
		}
		
		switch(battleLevel.level)
		{
			case 41:
			case 42:
			case 43:
			case 44:
				blockTimeRange = new int[]{5,6};
				// Float overload: the first delay is anywhere from 5.0 to 6.0 seconds, both ends
				// included.
				nextBlockTime = UnityEngine.Random.Range(5.0f, 6.0f);
				currentRegion = getNextRandomRegion();
				break;
			case 46:
			case 47:
				blockTimeRange = new int[]{2,6};
				nextBlockTime = 5.0f;
				whichRowToStart = 1;
				// For these levels the first region is the first in layout order rather than a
				// random one, and seeding goes through getBottomRowsXYWH with one row.
				currentRegion = regionsList[0];
				regionsList.RemoveAt(0);
				break;
			case 48:
			case 49:
				blockTimeRange = new int[]{5,6};
				nextBlockTime = UnityEngine.Random.Range(5.0f, 6.0f);
				currentRegion = getNextRandomRegion();
				break;
			case 51:
				blockTimeRange = new int[]{5,11};
				// Int overload here: the first delay is a whole number of seconds from 5 to 10.
				nextBlockTime = UnityEngine.Random.Range(5, 11);
				currentRegion = getNextRandomRegion();
				break;
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Stays idle when no level case set a delay, and the timer does not advance while the game
		// is paused.
		if(nextBlockTime < 0.0f || isGamePaused == true)
		{
			return;
		}
		
		currBlockTime+=Time.deltaTime;
		if(currBlockTime >= nextBlockTime)
		{
			currBlockTime = 0;
			// The next delay is drawn now, e.g. {5,6} gives 5 and {2,6} gives 2 to 5, since the
			// int overload excludes the upper bound.
			nextBlockTime = UnityEngine.Random.Range(blockTimeRange[0], blockTimeRange[1]);
			
			List<Match3TileScript> blockedTiles = getBlockedTilesInRegion();
			// There is no blocked tile in the current region yet, so one gets seeded.
			if(blockedTiles.Count == 0)
			{
				List<Match3TileScript> candidateTiles;
				if(whichRowToStart == -1)
				{
					candidateTiles =  getRegionTiles();
				}
				else
				{
					Rect region = currentRegion;
					candidateTiles = TilesManager.getBottomRowsXYWH(whichRowToStart, Mathf.FloorToInt(region.x), Mathf.FloorToInt(region.y), Mathf.FloorToInt(region.width), Mathf.FloorToInt(region.height));
				}

				Match3TileScript rndTile = candidateTiles[UnityEngine.Random.Range(0, candidateTiles.Count)];
				// If the random pick may not be blocked, this step is skipped and the next try
				// waits for the newly drawn delay.
				if(isValidToBlock(rndTile))
				{
					rndTile.setType(Match3.TILE_TYPES.BLOCKED);
				}
			}
			else
			{
				// Spread step: pick any blocked tile in the region and collect those of its four
				// orthogonal neighbours that may be blocked. The neighbour lookups here do not
				// check the region bounds.
				Match3TileScript rndTile = blockedTiles[UnityEngine.Random.Range(0, blockedTiles.Count)];
				List<Match3TileScript> candidateTiles = new List<Match3TileScript>();
				int gx = rndTile.gridX;
				int gy = rndTile.gridY;
				// Spreading only happens when the chosen blocked tile is at rest;
				// otherwise there are no candidates.
				if(rndTile.tileState == Match3.TILE_STATE.AT_REST)
				{
					Match3TileScript tile = TilesManager.getTileAtXY(gx-1, gy);

					if(isValidToBlock(tile))
					{
						candidateTiles.Add(tile);
					}
					
					tile = TilesManager.getTileAtXY(gx+1, gy);
					if(isValidToBlock(tile))
					{
						candidateTiles.Add(tile);
					}
					
					tile = TilesManager.getTileAtXY(gx, gy+1);
					if(isValidToBlock(tile))
					{
						candidateTiles.Add(tile);
					}
					
					tile = TilesManager.getTileAtXY(gx, gy-1);
					if(isValidToBlock(tile))
					{
						candidateTiles.Add(tile);
					}
				}
			
				if(candidateTiles.Count > 0)
				{
					Match3TileScript thetile = candidateTiles[UnityEngine.Random.Range(0, candidateTiles.Count)];
					thetile.setType(Match3.TILE_TYPES.BLOCKED);
				}
				else
				{
					// With nothing to spread to, a zero delay makes the very next unpaused frame
					// try again, because currBlockTime was reset to 0 and only grows.
					nextBlockTime = 0.0f;
					// Moves to a new region only when getAllTilesXYWH with the true flag returns
					// no tiles for the current one; otherwise the retries continue in the same
					// region.
					if(isCurrentRegionBlocked())
					{
						if(regionsList.Count > 0)
						{
							currentRegion = getNextRandomRegion();
						}
						else
						{
							Debug.Log("All regions full! No more regions");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Player matches, cascade matches and consumed tiles all go through checkTiles, so any of them
	/// can clear adjacent blocked tiles.
	/// </summary>
	public override void PlayerTilesMatched(MatchedTileGroup tileGroup)
	{
		checkTiles(tileGroup.tiles);
	}
	public override void CascadeTilesMatched(MatchedTileGroup tileGroup){
		checkTiles(tileGroup.tiles);
	}
	
	public override void ConsumableTileClicked (Match3TileScript tile){
		// normally this would just be a single random tile
		List<Match3TileScript> tileGroup = new List<Match3TileScript>();
		tileGroup.Add(tile);
		checkTiles(tileGroup);
	}
	
	/// <summary>
	/// Collects every blocked tile on the board that neighbours at least one of inTiles, listing
	/// each only once even when it touches several. It then removes them in one compressGameBoard
	/// call and reports the count as destroyed blocked runes. Nothing happens when no blocked tile
	/// is adjacent.
	/// </summary>
	public void checkTiles(List<Match3TileScript> inTiles){
		List<Match3TileScript> destroyThese = null;
		List<Match3TileScript> blocked = TilesManager.getTilesByType(Match3.TILE_TYPES.BLOCKED);
		foreach(Match3TileScript ms in blocked){
			foreach(Match3TileScript ptile in inTiles){
				if(ptile.isNeighbor(ms)){
					if(destroyThese == null){
						destroyThese = new List<Match3TileScript>();
					}
					if(!destroyThese.Contains(ms)){
						destroyThese.Add(ms);
					}
				}
			}
		}
		
		if(destroyThese != null){
			TilesManager.compressGameBoard(destroyThese);

			BattleFieldLogic.instance.questManager.questAction(BATTLE_QUEST_ACTIONS.THING_DESTROYED, "blocked_runes", destroyThese.Count); 
		}
	}
	
	/// <summary>
	/// Only plain element runes may become blocked. They must be normal type and at rest, not
	/// mid-swap, and have one of five values, compared case-insensitively.
	/// </summary>
	bool isValidToBlock(Match3TileScript ms)
	{
		// A null tile fails the first test, so callers can pass in neighbour lookups that found
		// nothing.
		bool isValidToBlock = false;
		if(ms != null
			&& ms.tileType == Match3.TILE_TYPES.NORMAL
			&& ms.swappedWithTile == null
			&& ms.tileState == Match3.TILE_STATE.AT_REST)
		{
			//only block main runes
			string tileValue = ms.tileValue.ToLower();
			if(tileValue == "air" ||
				tileValue == "water" ||
				tileValue == "earth" ||
				tileValue == "void" ||
				tileValue == "fire")
			{
				isValidToBlock = true;
			}
		}
		
		return isValidToBlock;
	}
	
	/// <summary>
	/// Draws a random region and removes it from regionsList; when the list is empty it returns a
	/// zero-sized Rect at the origin.
	/// </summary>
	Rect getNextRandomRegion()
	{
		if(regionsList.Count > 0)
		{
			int rndRegionIndx = UnityEngine.Random.Range(0, regionsList.Count); 
			Rect region = regionsList[rndRegionIndx];
			regionsList.RemoveAt(rndRegionIndx);
			return region;
		} 
		return new Rect();
	}
	
	List<Match3TileScript> getRegionTiles()
	{
		Rect region = currentRegion;
		// FloorToInt rounds fractional rect values down, e.g. an x of 2.7 becomes column 2.
		return TilesManager.getAllTilesXYWH(Mathf.FloorToInt(region.x), Mathf.FloorToInt(region.y), Mathf.FloorToInt(region.width), Mathf.FloorToInt(region.height), true); 
	}
	
	bool isCurrentRegionBlocked()
	{
		Rect region = currentRegion;
		List<Match3TileScript> all = TilesManager.getAllTilesXYWH(Mathf.FloorToInt(region.x), Mathf.FloorToInt(region.y), Mathf.FloorToInt(region.width), Mathf.FloorToInt(region.height), true); 

		return all.Count == 0;
	}
	
	/// <summary>
	/// Scans the current region with the false flag and keeps only the tiles whose type is BLOCKED;
	/// an empty result makes Update seed rather than spread.
	/// </summary>
	List<Match3TileScript> getBlockedTilesInRegion()
	{
		Rect region = currentRegion;
		List<Match3TileScript> all = TilesManager.getAllTilesXYWH(Mathf.FloorToInt(region.x), Mathf.FloorToInt(region.y), Mathf.FloorToInt(region.width), Mathf.FloorToInt(region.height), false); 
		
		List<Match3TileScript> blocked = new List<Match3TileScript>();
		
		for(int i = 0; i < all.Count; ++i)
		{
			if (all[i].tileType == Match3.TILE_TYPES.BLOCKED)
			{
				blocked.Add(all[i]);
			}
		}
		return blocked;
	}	
}
