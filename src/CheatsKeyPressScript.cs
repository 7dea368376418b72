/*
 * Debug cheat: when the configured key is released, a random board tile is replaced by a special
 * tile at the same grid cell, and the old tile object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheatsKeyPressScript : MonoBehaviour
{
	public KeyCode key = KeyCode.DownArrow;
	public string runeSpawn = "";

	// Update is called once per frame
	void Update ()
	{
		if ( runeSpawn != "" && Input.GetKeyUp(key) )
		{
			Match3TileManagerScript manager = BattleFieldLogic.instance.tilesManager;
			List<Match3TileScript> tiles = manager.getAllTiles(false);
			if ( tiles != null && tiles.Count > 0 )
			{
				//get a random tile from the board.
				Match3TileScript tile = tiles[Random.Range( 0, tiles.Count )];
				string type = Strings.SPECIAL_TILE_ULTRA_BOMB;
				// "small" is checked before "heal", so a value containing both yields a small
				// bomb, and a value matching neither stays an ultra bomb.
				if ( runeSpawn.Contains("small") )
				{
					type = Strings.SPECIAL_TILE_SMALL_BOMB;
				}
				else if ( runeSpawn.Contains("heal") )
				{
					type = Strings.SPECIAL_TILE_HEAL;
				}

				manager.createSpecialTileAt(type, tile.gridX, tile.gridY, null);
				Destroy(tile.gameObject);
			}
		}
	}
}
