/*
 * Base class for per-level rule components. It holds the tile manager and the battle level, and
 * offers empty virtual hooks for matches, clicks, incoming tiles, waves and level end that
 * subclasses override as needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelLogicBase : TOEMonoBehavior
{
    public Match3TileManagerScript TilesManager;
    public BattleLevel battleLevel;
	
	public virtual void PlayerTilesMatched(MatchedTileGroup tileGroup)
	{
	}
	public virtual void CascadeTilesMatched(MatchedTileGroup tileGroup)
	{
	}
	
	public virtual void ConsumableTileClicked (Match3TileScript tile)
	{
		
	}
	
	public virtual void NewTilesIncoming(List<Match3TileScript> tiles)
	{
	}
	
	public virtual void LevelEnded(bool isVictory)
	{
	}
	
	public virtual void WaveStarted(int waveNumber)
	{
	}
	
	public virtual void WaveEnded(int waveNumber)
	{
	}
	
	public virtual void setBattleLevel(BattleLevel lvl)
	{
		battleLevel = lvl;
	}
}
