using System;
using System.Collections.Generic;
using UnityEngine;

public class Match3TileManagerScript : MonoBehaviour
{
	public int gameBoardWidth;
	public int gameBoardHeight;
	public Match3TileScript[,] boardTiles;
	public float cellXDistance;
	public float cellYDistance;
	public TileSet currentTileSet;
	public List<Match3TileScript> getAllTiles(bool b) { throw new NotImplementedException(); }
	public List<Match3TileScript> getBottomRows(int rowCount) { throw new NotImplementedException(); }
	public List<Match3TileScript> getBottomRowsXYWH(int row, int x, int y, int w, int h) { throw new NotImplementedException(); }
	public List<Match3TileScript> getAllTilesXYWH(int x, int y, int w, int h, bool b) { throw new NotImplementedException(); }
	public List<Match3TileScript> getTilesByType(Match3.TILE_TYPES type) { throw new NotImplementedException(); }
	public Match3TileScript getTileAtXY(int x, int y) { throw new NotImplementedException(); }
	public void compressGameBoard(List<Match3TileScript> tiles) { throw new NotImplementedException(); }
	public void createSpecialTileAt(string type, int x, int y, object x4) { throw new NotImplementedException(); }
	public void replaceIncomingTile(GameObject tileObj, int x, int y) { throw new NotImplementedException(); }
	public GameObject getTilesParent() { throw new NotImplementedException(); }
}
