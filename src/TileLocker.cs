/*
 * Locks tiles on the current level in two ways. At the start it locks a set of random tiles, or
 * for one level the top and bottom rows. Afterwards it locks one random tile each time a countdown
 * of player matches runs out. Start chooses the settings, startCheck applies the random starting
 * locks and arms the countdown, and PlayerTilesMatched counts it down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TileLocker : LevelLogicBase
{
	/// <summary>
	/// Random tiles to lock at the start; startCheck counts it down to 0.
	/// </summary>
	private int randomStartCount;
	/// <summary>
	/// Inclusive bounds for the countdown of player matches between random locks.
	/// </summary>
	private int[] lockRandomWhenDestroyed;
	private int currRandomLockCount;
	
	void Start ()
	{
		randomStartCount = 0;
		currRandomLockCount = 0;
		switch(battleLevel.level)
		{
		case 6:
			randomStartCount = 1;
			break;
		case 7:
		case 8:
		case 9:
			randomStartCount = 3;
			break;
		case 26:
			// Only tiles at rest and of normal type get locked.
			lockBottomRows(2);
			lockTopRows(2);
			lockRandomWhenDestroyed = new int[]{10,20};
			break;
		case 27:
			randomStartCount = 3 + UnityEngine.Random.Range(1,4);
			lockRandomWhenDestroyed = new int[]{20,25};
			break;
		case 28:
			randomStartCount = 5 + UnityEngine.Random.Range(1,6);
			lockRandomWhenDestroyed = new int[]{10,20};
			break;
		case 29:
			break;
		case 30:
			randomStartCount = 5 + UnityEngine.Random.Range(1,6);
			lockRandomWhenDestroyed = new int[]{10,20};
			break;
		case 31:
		case 32:
		case 33:
		case 34:
			randomStartCount = 10;
			break;
		case 51:
			randomStartCount = 2 + UnityEngine.Random.Range(1,6);
			lockRandomWhenDestroyed = new int[]{30,50};
			break;
		}
		startCheck();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void lockBottomRows(int rowcnt)
	{
		List<Match3TileScript> tiles = TilesManager.getBottomRows(rowcnt);
		foreach(Match3TileScript tile in tiles)
		{
			if(tile.tileState == Match3.TILE_STATE.AT_REST && tile.tileType == Match3.TILE_TYPES.NORMAL)
			{
				tile.setType(Match3.TILE_TYPES.LOCKED);
			}
		}
	}
	
	void lockTopRows(int rowcnt)
	{
		// The top band is the full board width starting at row gameBoardHeight - rowcnt, e.g. a
		// height of 9 with 2 rows covers rows 7 and 8.
		List<Match3TileScript> tiles = TilesManager.getAllTilesXYWH(0, TilesManager.gameBoardHeight - rowcnt, TilesManager.gameBoardWidth, rowcnt, true);
		foreach(Match3TileScript tile in tiles)
		{
			if(tile.tileState == Match3.TILE_STATE.AT_REST && tile.tileType == Match3.TILE_TYPES.NORMAL)
			{
				tile.setType(Match3.TILE_TYPES.LOCKED);
			}
		}
	}
	
	void startCheck()
	{	
		List<Match3TileScript> tiles = TilesManager.getAllTiles(false);
		while(randomStartCount > 0){
			int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count); 
			Match3TileScript tile = tiles[rndTileIndex];
			// Each pick leaves the list, and tiles that are already locked do not count toward the
			// total.
			if(tile.tileType != Match3.TILE_TYPES.LOCKED)
			{
				tile.setType(Match3.TILE_TYPES.LOCKED);
				randomStartCount--;
			}
			tiles.Remove(tile);
			
		}
		
		if(lockRandomWhenDestroyed != null)
		{
			currRandomLockCount = UnityEngine.Random.Range(lockRandomWhenDestroyed[0], lockRandomWhenDestroyed[1]+1);
		}
	}
	
	public override void PlayerTilesMatched(MatchedTileGroup tileGroup)
	{
		if(lockRandomWhenDestroyed != null)
		{
			// Every player match counts as one, whatever the size of the group.
			int newCount = 1;
			
			// Computed before the subtraction, so it equals the count after it.
			int prevTurnsCount = currRandomLockCount - newCount;
			
			currRandomLockCount -= newCount;
			
			// On a click-consumable pick nothing is locked and the count stays at or below zero,
			// so the next match tries again.
			if(currRandomLockCount <= 0)
			{
				List<Match3TileScript> tiles = TilesManager.getAllTiles(false);
				int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count); 
				Match3TileScript tile = tiles[rndTileIndex];
				if(!tile.ClickConsumeTile)
				{
					tile.setType(Match3.TILE_TYPES.LOCKED); 
					
					currRandomLockCount = UnityEngine.Random.Range(lockRandomWhenDestroyed[0], lockRandomWhenDestroyed[1]+1);
					// Matches that ran past zero are taken off the new countdown, e.g. a count of
					// -2 and a draw of 15 leave 13.
					if(prevTurnsCount < 0)
					{
						currRandomLockCount+=prevTurnsCount;
					}
				}
			}
		}
	}
	
}
