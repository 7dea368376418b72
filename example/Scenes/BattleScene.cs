using UnityEngine;

/// <summary>
/// The battle: _GameLogic (BattleFieldLogic, the board's Match3TileManagerScript, the special-rune
/// and game-speed cheats), the tiles parent, the camera and the tile prefabs; the rest comes from
/// BattleSceneParts.
/// </summary>
public static class BattleScene
{
	public const string TILES = "Prefabs/battle/tiles/";
	
	public static void Build()
	{
		NewTilePrefab("Rune", null);
		foreach (string special in new string[] { Strings.SPECIAL_TILE_HEAL, Strings.SPECIAL_TILE_TRIAD,
			Strings.SPECIAL_TILE_TREASURE, Strings.SPECIAL_TILE_SMALL_BOMB, Strings.SPECIAL_TILE_ULTRA_BOMB })
		{
			NewTilePrefab(special, special);
		}
		EngineHost.NewPrefab("Prefabs/battle/PowerWellItem").AddComponent<ParticleSystem>();
		
		GameObject cam = MainScene.AddCamera("Main Camera").gameObject;
		cam.transform.position = new Vector3(3.5f, 14, 5);
		cam.transform.LookAt(new Vector3(3.5f, 0, 5));
		
		GameObject logic = new GameObject("_GameLogic");
		BattleFieldLogic bfl = logic.AddComponent<BattleFieldLogic>();
		bfl.tilesManager = logic.AddComponent<Match3TileManagerScript>();
		bfl.tilesManager.tilesParent = new GameObject("Tiles");
		logic.AddComponent<CheatsKeyPressScript>().runeSpawn = "small";
		logic.AddComponent<Cheats_ControlGameSpeed>();
		
		BattleSceneParts.Add(bfl);
	}
	
	/// <summary>A tile: rune script, display sprite, effects and a collider for clicks; specials replay a particle.</summary>
	static void NewTilePrefab(string name, string special)
	{
		GameObject go = EngineHost.NewPrefab(TILES + name);
		Match3TileScript tile = go.AddComponent<Match3TileScript>();
		go.AddComponent<TileStateDisplay>();
		go.AddComponent<RuneAffectHandler>();
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		if (special != null)
		{
			tile.tileValue = special;
			tile.setSpecialValue(special, true);
			go.AddComponent<ParticleSystem>();
			go.AddComponent<PFX_SpecialTileReplay>();
		}
	}
}
