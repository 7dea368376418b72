/*
 * Freezes tiles on the current level in three ways: random tiles at the start, one random tile
 * after a set number of player matches, and one random tile on a timer. Start picks the settings
 * for the level, and startCheck applies the starting freeze and arms the first timer. Update and
 * PlayerTilesMatched then handle the ongoing freezes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TileFreezer : LevelLogicBase
{
	private int startFrozen;
	private int newFreezeMatchCount;
	private int currFreezeMatchCount;
	private int[] freezeEvery;
	private float nextFreezeTime;
	
	void Start ()
	{
		startFrozen = 0;
		newFreezeMatchCount = 0;
		// Starts at -1, so with a target of 15 the first freeze comes on the 16th match and each
		// later one every 15 matches.
		currFreezeMatchCount = -1;
		nextFreezeTime = 0.0f;
		switch(battleLevel.level)
		{
		case 21:
			startFrozen = 1;
			newFreezeMatchCount = 15;
			break;
		case 22:
		case 23:
			startFrozen = 8;
			newFreezeMatchCount = 15;
			break;
		case 24:
			newFreezeMatchCount = 15;
			break;
		case 29:
			startFrozen = 8;
			newFreezeMatchCount = 5;
			break;
		case 36:
		case 37:
		case 38:
			freezeEvery = new int[]{10,15};
			break;
		case 51:
			// Level 51 freezes after every 3 to 7 matches.
			newFreezeMatchCount = 2 + UnityEngine.Random.Range(1,6);
			freezeEvery = new int[]{25,40};
			break;
		}
		startCheck();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isGamePaused)
		{
			return;
		}
		
		if(freezeEvery != null)
		{
			nextFreezeTime -= Time.deltaTime;
			
			if(nextFreezeTime <= 0)
			{
				List<Match3TileScript> allTiles = TilesManager.getAllTiles(false);
				int rndTileIndex = UnityEngine.Random.Range(0, allTiles.Count);
				Match3TileScript tile = allTiles[rndTileIndex];
				// A click-consumable tile is skipped without resetting the timer, so another pick
				// is made on the next frame.
				if(!tile.ClickConsumeTile)
				{
					tile.setType(Match3.TILE_TYPES.FROZEN); 
					
					// The +1 makes the upper bound reachable: {10,15} gives 10 to 15 whole
					// seconds.
					nextFreezeTime = UnityEngine.Random.Range(freezeEvery[0], freezeEvery[1]+1);
				}
			}
		}
	}
	
	void startCheck()
	{	
		if(startFrozen > 0)
		{
			List<Match3TileScript> tiles = TilesManager.getAllTiles(false);
			while(startFrozen > 0){
				int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count); 
				Match3TileScript tile = tiles[rndTileIndex];
				if(tile.tileType != Match3.TILE_TYPES.FROZEN)
				{
					tile.setType(Match3.TILE_TYPES.FROZEN); 
					startFrozen--;
				}
				// Each picked tile leaves the list, frozen or not, so no tile is drawn twice.
				tiles.Remove(tile);
			}
		}
		
		if(freezeEvery != null)
		{
			nextFreezeTime = UnityEngine.Random.Range(freezeEvery[0], freezeEvery[1]+1);
		}
		
	}
	
	public override void PlayerTilesMatched(MatchedTileGroup tileGroup)
	{
		if(newFreezeMatchCount == 0)
		{
			return;
		}
		
		
		currFreezeMatchCount++;
		
		if(currFreezeMatchCount >= newFreezeMatchCount)
		{
			currFreezeMatchCount = 0;
			List<Match3TileScript> tiles = TilesManager.getAllTiles(false);
			int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count); 
			Match3TileScript tile = tiles[rndTileIndex];
			// The counter was already reset, so a click-consumable pick skips this freeze
			// entirely.
			if(!tile.ClickConsumeTile)
			{
				tile.setType(Match3.TILE_TYPES.FROZEN);
			}
		}
	}
}
