/*
 * Corrupts runes through their RuneAffectHandler, following the level's settings. Start sets a
 * starting count or percentage and an ongoing rate, and startCheck corrupts the starting tiles.
 * NewTilesIncoming then corrupts one incoming tile each time enough new tiles have arrived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TileCorruptor : LevelLogicBase
{
	private int startCorruptCount;
	private int startCorruptPercent;
	private int newPercentCorrupt;
	private int newCount;
	
	void Start ()
	{
		startCorruptCount = 0;
		startCorruptPercent = 0;
		newPercentCorrupt = 0;
		switch(battleLevel.level)
		{
		case 11:
			startCorruptCount = 1;
			newPercentCorrupt = 5;
			break;
		case 13:
		case 14:
			startCorruptPercent = 15;
			newPercentCorrupt = 10;
			break;
		case 16:
		case 17:
			startCorruptPercent = 10;
			newPercentCorrupt = 15;
			break;
		case 19:
			startCorruptPercent = 10;
			newPercentCorrupt = 20;
			break;
		case 31:
		case 32:
		case 33:
		case 34:
			startCorruptCount = 5;
			newPercentCorrupt = 10;
			break;
		case 39:
			startCorruptPercent = 30;
			newPercentCorrupt = 15;
			break;
		case 41:
		case 42:
		case 43:
		case 44:
		case 48:
			startCorruptPercent = 10;
			break;
		case 49:
			startCorruptPercent = 15;
			break;
		case 51:
			startCorruptPercent = 5;
			// Level 51 scales with the infinity level: a tenth of it, capped at 35, plus 5, e.g.
			// infinity level 123 gives 5 + 12 = 17 percent.
			int lvl = getPlayerData().infinityLevel/10;
			if(lvl > 35){
				lvl = 35;
			}
			startCorruptPercent = 5 + lvl;
			break;
		}
		
		startCheck();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void startCheck()
	{	
		List<Match3TileScript> tiles = TilesManager.getAllTiles(false);
		int corruptCount = startCorruptCount;
		int corruptPercent = startCorruptPercent;
		// A fixed count takes priority, and the percentage applies only when no count is set, e.g.
		// 15 percent of 64 tiles rounds 9.6 to 10.
		if(corruptCount == 0 && corruptPercent > 0){
			corruptCount = Mathf.RoundToInt((float)tiles.Count * ( (float)corruptPercent * 0.01f));
		}
		
		if(corruptCount > 0){
			while(corruptCount > 0){
				int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count); 
				Match3TileScript tile = tiles[rndTileIndex];
				// A pick that is already corrupt is retried without counting, so corruptCount
				// different tiles end up corrupt.
				if(!tile.isAffected(Strings.TILE_EFFECT_CORRUPT)){
					RuneAffectHandler raff = tile.gameObject.GetComponent<RuneAffectHandler>();
					raff.setCorrupt(true);
					corruptCount--;
				}
			}
		}
	}
	
	public override void NewTilesIncoming (System.Collections.Generic.List<Match3TileScript> tiles){
		if(newPercentCorrupt > 0){
			newCount += tiles.Count;
			
			// The threshold uses integer division, e.g. 10 percent gives 100/10 = 10 and 15
			// percent gives 6; a tile is corrupted once more new tiles than that have arrived.
			if(newCount > 100/newPercentCorrupt){
				int rndTileIndex = UnityEngine.Random.Range(0, tiles.Count);
				Match3TileScript tile = tiles[rndTileIndex];
				// If the picked tile is already corrupt, the count is kept, so the next batch
				// tries again.
				if(!tile.isAffected(Strings.TILE_EFFECT_CORRUPT)){
					newCount = 0;
					RuneAffectHandler raff = tile.gameObject.GetComponent<RuneAffectHandler>();
					raff.setCorrupt(true);
				}
			}
		}
	}
	
	
}
