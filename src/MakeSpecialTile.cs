/*
 * Helper placed on a tile object: each frame it checks the flags in priority order (heal, ultra
 * bomb, small bomb, triad, treasure) and replaces the tile with the first matching special tile,
 * or else applies tileType to the tile and refreshes its display. With nothing set it keeps
 * checking every frame.
 */
using UnityEngine;

public class MakeSpecialTile : MonoBehaviour {
	public bool _health = false;
	public bool _ultraBomb = false;
	public bool _smallBomb = false;
	public bool _triad = false;
	public bool _gem    = false;
		
	public Match3.TILE_TYPES tileType = Match3.TILE_TYPES.NONE;

	Match3TileScript tile;
	TileStateDisplay disp;

	// Use this for initialization
	void Awake () 
	{
		tile = GetComponent<Match3TileScript>();
		disp = GetComponent<TileStateDisplay>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( _health ) 
		{
			SetSpecial( Strings.SPECIAL_TILE_HEAL );
		} 
		else if (_ultraBomb )
		{         
			SetSpecial( Strings.SPECIAL_TILE_ULTRA_BOMB );       
		}   
		else if (_smallBomb )
		{         
			SetSpecial( Strings.SPECIAL_TILE_SMALL_BOMB );   
		}  
		else if (_triad )
		{         
			SetSpecial( Strings.SPECIAL_TILE_TRIAD );    
		}  
		else if (_gem )
		{         
			SetSpecial( Strings.SPECIAL_TILE_TREASURE );
		}
		else if ( tileType != Match3.TILE_TYPES.NONE )
		{
			tile.tileType = tileType;
			disp.updateDisplay( tile );
			// Only this component is removed, so the retyped tile stays on the board.
			DestroyImmediate( this );
		}
	}

	void SetSpecial( string special )
	{
		BattleFieldLogic.instance.tilesManager.createSpecialTileAt(special, tile.gridX, tile.gridY, null );
        Destroy( gameObject );
	}
}
