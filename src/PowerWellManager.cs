/*
 * On levels 37 to 39, places ten power well effect objects on ten different random board tiles,
 * parented under the tiles container and placed by grid cell spacing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerWellManager : LevelLogicBase
{
	private GameObject PowerWellFX;
	
	void Start ()
	{
		int lvl = battleLevel.level;
		if(lvl == 37 || lvl == 38 || lvl == 39)
		{
			PowerWellFX = Resources.Load("Prefabs/battle/PowerWellItem") as GameObject;

			List<Match3TileScript> allTiles = TilesManager.getAllTiles(false);
			for(int i = 0; i < 10; ++i)
			{
				int rndTileIndex = UnityEngine.Random.Range(0, allTiles.Count);
				Match3TileScript tile = allTiles[rndTileIndex];
				// Removing the picked tile makes the ten spots ten different tiles.
				allTiles.Remove(tile);
				GameObject gObjPFX = GameObject.Instantiate(PowerWellFX) as GameObject;
				gObjPFX.transform.parent = TilesManager.getTilesParent().transform;
				gObjPFX.transform.position = new Vector3(5*TilesManager.cellXDistance, 0, 2*TilesManager.cellYDistance);
				// Local position is the grid coordinates times the cell spacing, e.g. grid (3,4)
				// sits at (3*cellX, 0, 4*cellY) inside the tiles parent.
				gObjPFX.transform.localPosition = new Vector3(tile.gridX *TilesManager.cellXDistance, 0, tile.gridY * TilesManager.cellYDistance);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
