using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match-3 board. boardTiles[x, y] with y = 0 the bottom row. The player clicks a tile, then a
/// neighbour, to swap them; runs of three or more equal runes become MatchedTileGroups, are removed,
/// the tiles above fall and new runes fill the top. Each pass is handed to tilesMatched, its groups
/// before the fall and its new tiles after; falls that match by themselves are resolved as
/// cascades. Tiles move at once (no animation).
/// </summary>
public class Match3TileManagerScript : MonoBehaviour
{
	public int gameBoardWidth;
	public int gameBoardHeight;
	public Match3TileScript[,] boardTiles;
	public float cellXDistance = 1.0f;
	public float cellYDistance = 1.0f;
	public TileSet currentTileSet;
	public GameObject tilesParent;
	
	/// <summary>Every removal: the groups matched (empty when tiles were removed otherwise) and the new tiles.</summary>
	public Match3CallBackHandler tilesMatched;
	public TileClickedHandler consumableTileClicked;
	
	private Match3TileScript selectedTile;
	private bool resolving;
	private bool handingOn;
	
	public void buildBoard(Match3BoardLayout layout, TileSet tileSet)
	{
		currentTileSet = tileSet;
		gameBoardWidth = layout.boardWidth;
		gameBoardHeight = layout.boardHeight;
		boardTiles = new Match3TileScript[gameBoardWidth, gameBoardHeight];
		for(int y = 0; y < gameBoardHeight; ++y)
		{
			for(int x = 0; x < gameBoardWidth; ++x)
			{
				// A value that would complete a run of three to the left or below is drawn again.
				string val;
				do
				{
					val = TileSet.RUNES[UnityEngine.Random.Range(0, TileSet.RUNES.Length)];
				}
				while((x >= 2 && boardTiles[x-1, y].tileValue == val && boardTiles[x-2, y].tileValue == val)
					|| (y >= 2 && boardTiles[x, y-1].tileValue == val && boardTiles[x, y-2].tileValue == val));
				placeTile(currentTileSet.getRuneTile(), x, y).tileValue = val;
				boardTiles[x, y].updateDisplay();
			}
		}
	}
	
	public GameObject getTilesParent()
	{
		return tilesParent;
	}
	
	public List<Match3TileScript> getAllTiles(bool onlyChangeable)
	{
		return getAllTilesXYWH(0, 0, gameBoardWidth, gameBoardHeight, onlyChangeable);
	}
	
	public List<Match3TileScript> getBottomRows(int rowCount)
	{
		return getAllTilesXYWH(0, 0, gameBoardWidth, rowCount, false);
	}
	
	/// <summary>The bottom rowCount rows of the region (x, y, w, h).</summary>
	public List<Match3TileScript> getBottomRowsXYWH(int rowCount, int x, int y, int w, int h)
	{
		return getAllTilesXYWH(x, y, w, Math.Min(rowCount, h), false);
	}
	
	/// <summary>Tiles in the rectangle, clipped to the board. With onlyChangeable, only normal runes that are not consumable (tiles that can still change type).</summary>
	public List<Match3TileScript> getAllTilesXYWH(int x, int y, int w, int h, bool onlyChangeable)
	{
		List<Match3TileScript> tiles = new List<Match3TileScript>();
		for(int ty = Math.Max(y, 0); ty < Math.Min(y + h, gameBoardHeight); ++ty)
		{
			for(int tx = Math.Max(x, 0); tx < Math.Min(x + w, gameBoardWidth); ++tx)
			{
				Match3TileScript t = boardTiles[tx, ty];
				if(t != null && (!onlyChangeable || (t.tileType == Match3.TILE_TYPES.NORMAL && !t.ClickConsumeTile)))
				{
					tiles.Add(t);
				}
			}
		}
		return tiles;
	}
	
	public List<Match3TileScript> getTilesByType(Match3.TILE_TYPES type)
	{
		return getAllTiles(false).FindAll(t => t.tileType == type);
	}
	
	public Match3TileScript getTileAtXY(int x, int y)
	{
		if(x < 0 || y < 0 || x >= gameBoardWidth || y >= gameBoardHeight)
		{
			return null;
		}
		return boardTiles[x, y];
	}
	
	/// <summary>Removes the tiles, lets the tiles above fall, fills the top with new runes, then resolves what matches by itself.</summary>
	public void compressGameBoard(List<Match3TileScript> tiles)
	{
		removeTiles(new List<MatchedTileGroup>(), tiles);
		if(!resolving)
		{
			resolveMatches(false);
		}
	}
	
	public void createSpecialTileAt(string type, int x, int y, object unused)
	{
		GameObject prefab = currentTileSet.getSpecialTileByName(type);
		prefab.GetComponent<Match3TileScript>().setSpecialValue(type, true);
		replaceIncomingTile(prefab, x, y);
	}
	
	/// <summary>Puts a copy of tileObj in cell (x, y) in place of the tile there.</summary>
	public void replaceIncomingTile(GameObject tileObj, int x, int y)
	{
		Match3TileScript old = boardTiles[x, y];
		if(old != null)
		{
			old.tileState = Match3.TILE_STATE.DEAD;
			Destroy(old.gameObject);
		}
		placeTile(tileObj, x, y).updateDisplay();
	}
	
	public void tileClicked(Match3TileScript tile)
	{
		if(TOEMonoBehavior.isGamePaused || resolving || getTileAtXY(tile.gridX, tile.gridY) != tile)
		{
			return;
		}
		if(tile.ClickConsumeTile)
		{
			selectedTile = null;
			consumeTile(tile);
		}
		else if(tile.tileType != Match3.TILE_TYPES.NORMAL || tile == selectedTile)
		{
			selectedTile = null;
		}
		else if(selectedTile == null || !selectedTile.isNeighbor(tile) || getTileAtXY(selectedTile.gridX, selectedTile.gridY) != selectedTile
			|| selectedTile.tileType != Match3.TILE_TYPES.NORMAL)
		{
			selectedTile = tile;
		}
		else
		{
			Match3TileScript first = selectedTile;
			selectedTile = null;
			swapTiles(first, tile);
		}
	}
	
	/// <summary>Swaps two neighbours; a swap that matches nothing swaps back.</summary>
	void swapTiles(Match3TileScript a, Match3TileScript b)
	{
		exchange(a, b);
		if(findMatches(true).Count > 0)
		{
			resolveMatches(true);
		}
		else
		{
			exchange(a, b);
		}
	}
	
	void exchange(Match3TileScript a, Match3TileScript b)
	{
		int ax = a.gridX, ay = a.gridY;
		setCell(a, b.gridX, b.gridY);
		setCell(b, ax, ay);
	}
	
	/// <summary>A special rune used up: bombs take the tiles around them (3x3 small, 5x5 ultra).</summary>
	void consumeTile(Match3TileScript tile)
	{
		int r = tile.specialValue == Strings.SPECIAL_TILE_SMALL_BOMB ? 1 : (tile.specialValue == Strings.SPECIAL_TILE_ULTRA_BOMB ? 2 : 0);
		List<Match3TileScript> gone = getAllTilesXYWH(tile.gridX - r, tile.gridY - r, 2*r + 1, 2*r + 1, false);
		resolving = true;
		try
		{
			if(consumableTileClicked != null)
			{
				consumableTileClicked(tile);
			}
			removeTiles(new List<MatchedTileGroup>(), gone);
		}
		finally
		{
			resolving = false;
		}
		resolveMatches(false);
	}
	
	/// <summary>Matches, removes and refills until the board holds no match; the first pass is the player's when player is set.</summary>
	void resolveMatches(bool player)
	{
		resolving = true;
		try
		{
			List<MatchedTileGroup> groups = findMatches(player);
			while(groups.Count > 0)
			{
				List<Match3TileScript> matched = new List<Match3TileScript>();
				foreach(MatchedTileGroup g in groups)
				{
					matched.AddRange(g.tiles);
				}
				unlockNeighbours(matched);
				removeTiles(groups, matched);
				groups = findMatches(false);
			}
		}
		finally
		{
			resolving = false;
		}
	}
	
	/// <summary>Locked, double-locked and frozen tiles next to a match go one step toward NORMAL.</summary>
	void unlockNeighbours(List<Match3TileScript> matched)
	{
		foreach(Match3TileScript t in getAllTiles(false))
		{
			if(t.tileType == Match3.TILE_TYPES.NORMAL || t.tileType == Match3.TILE_TYPES.BLOCKED || !matched.Exists(m => m.isNeighbor(t)))
			{
				continue;
			}
			t.setType(t.tileType == Match3.TILE_TYPES.DOUBLE_LOCKED ? Match3.TILE_TYPES.LOCKED : Match3.TILE_TYPES.NORMAL);
		}
	}
	
	void removeTiles(List<MatchedTileGroup> groups, List<Match3TileScript> tiles)
	{
		foreach(Match3TileScript t in tiles)
		{
			if(t != null && getTileAtXY(t.gridX, t.gridY) == t)
			{
				boardTiles[t.gridX, t.gridY] = null;
				t.tileState = Match3.TILE_STATE.DEAD;
				Destroy(t.gameObject);
			}
		}
		// Tiles that a rule removes while a pass's groups are handed on fall with the pass's own.
		if(handingOn)
		{
			return;
		}
		// The groups are handed on before the fall, while the tiles beside a match still stand there.
		if(tilesMatched != null && groups.Count > 0)
		{
			handingOn = true;
			try
			{
				tilesMatched(groups, new List<Match3TileScript>());
			}
			finally
			{
				handingOn = false;
			}
		}
		List<Match3TileScript> newTiles = new List<Match3TileScript>();
		for(int x = 0; x < gameBoardWidth; ++x)
		{
			int dst = 0;
			for(int y = 0; y < gameBoardHeight; ++y)
			{
				Match3TileScript t = boardTiles[x, y];
				if(t != null)
				{
					boardTiles[x, y] = null;
					setCell(t, x, dst++);
				}
			}
			for(; dst < gameBoardHeight; ++dst)
			{
				Match3TileScript t = placeTile(currentTileSet.getRuneTile(), x, dst);
				t.tileValue = TileSet.RUNES[UnityEngine.Random.Range(0, TileSet.RUNES.Length)];
				t.updateDisplay();
				newTiles.Add(t);
			}
		}
		if(tilesMatched != null && newTiles.Count > 0)
		{
			tilesMatched(new List<MatchedTileGroup>(), newTiles);
		}
	}
	
	/// <summary>Runs of three or more normal runes of one value in a row or column; runs sharing a tile form one group.</summary>
	List<MatchedTileGroup> findMatches(bool player)
	{
		List<MatchedTileGroup> groups = new List<MatchedTileGroup>();
		for(int pass = 0; pass < 2; ++pass)
		{
			int outer = pass == 0 ? gameBoardHeight : gameBoardWidth;
			int inner = pass == 0 ? gameBoardWidth : gameBoardHeight;
			for(int o = 0; o < outer; ++o)
			{
				List<Match3TileScript> run = new List<Match3TileScript>();
				for(int i = 0; i <= inner; ++i)
				{
					Match3TileScript t = i == inner ? null : (pass == 0 ? boardTiles[i, o] : boardTiles[o, i]);
					if(!canMatch(t) || (run.Count > 0 && run[0].tileValue != t.tileValue))
					{
						if(run.Count >= 3)
						{
							addRun(groups, run, player);
						}
						run = new List<Match3TileScript>();
					}
					if(canMatch(t))
					{
						run.Add(t);
					}
				}
			}
		}
		return groups;
	}
	
	void addRun(List<MatchedTileGroup> groups, List<Match3TileScript> run, bool player)
	{
		MatchedTileGroup into = null;
		for(int i = groups.Count - 1; i >= 0; --i)
		{
			MatchedTileGroup g = groups[i];
			if(!g.tiles.Exists(t => run.Contains(t)))
			{
				continue;
			}
			if(into == null)
			{
				into = g;
			}
			else
			{
				into.tiles.AddRange(g.tiles.FindAll(t => !into.tiles.Contains(t)));
				groups.RemoveAt(i);
			}
		}
		if(into == null)
		{
			into = new MatchedTileGroup();
			into.groupValue = run[0].tileValue;
			into.playerMatchedGroup = player;
			groups.Add(into);
		}
		into.tiles.AddRange(run.FindAll(t => !into.tiles.Contains(t)));
	}
	
	bool canMatch(Match3TileScript t)
	{
		return t != null && t.tileType == Match3.TILE_TYPES.NORMAL && !t.ClickConsumeTile && !String.IsNullOrEmpty(t.tileValue);
	}
	
	Match3TileScript placeTile(GameObject prefab, int x, int y)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		obj.transform.parent = tilesParent.transform;
		Match3TileScript tile = obj.GetComponent<Match3TileScript>();
		tile.tileState = Match3.TILE_STATE.AT_REST;
		tile.onClicked = tileClicked;
		setCell(tile, x, y);
		return tile;
	}
	
	void setCell(Match3TileScript tile, int x, int y)
	{
		tile.gridX = x;
		tile.gridY = y;
		boardTiles[x, y] = tile;
		tile.gameObject.name = "Tile_" + x + "_" + y;
		tile.transform.localPosition = new Vector3(x * cellXDistance, 0, y * cellYDistance);
	}
}
