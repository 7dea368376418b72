/*
 * Checks the match-3 board and its level rules inside a real battle scene. Battle resets the
 * world, builds the scene for a level and runs two frames. It then wraps tm.tilesMatched so that
 * every pass adds its groups to groups and tells onPass whether any group was the player's, while
 * the board's own handler still runs in between. Helpers paint a board with no line of three, make
 * player swaps through simulated mouse clicks, and scan for lines. xUnit makes a new instance for
 * each test, so groups and onPass start empty every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TT = Match3.TILE_TYPES;

// The match-3 board and its level rules, in a battle built as the host builds it.
public class BoardTests
{
	/// <summary>
	/// The four rune values Paint cycles through.
	/// </summary>
	static readonly string[] P = { "fire", "water", "earth", "air" };
	Match3TileManagerScript tm;
	BattleFieldLogic bfl;
	// Filled inside the board's callback for each pass: whether it was the player's, and the groups.
	List<MatchedTileGroup> groups = new List<MatchedTileGroup>();
	/// <summary>
	/// Null unless a test sets it, so most tests only collect groups.
	/// </summary>
	Action<bool> onPass;

	void Battle(int level)
	{
		DataTests.NewWorld();
		BattleFieldLogic.instance = null;
		TOEMonoBehavior.isGamePaused = false;
		// The level is chosen before the scene is built.
		DataTests.StartGame().selectedLevel = level;
		BattleScene.Build();
		// Two 0.02-second frames let the scene start before the board is read.
		EngineHost.RunFrames(2, 0.02f);
		bfl = BattleFieldLogic.instance;
		tm = bfl.tilesManager;
		// The board's handler is kept so the wrapper can pass every call on to it.
		Match3CallBackHandler game = tm.tilesMatched;
		tm.tilesMatched = (g, n) => {
			// Groups are stored before the board handles them, and onPass runs afterwards, so it
			// sees the board as the pass left it.
			groups.AddRange(g);
			game(g, n);
			if (onPass != null) onPass(g.Exists(x => x.playerMatchedGroup));
		};
	}

	Match3TileScript At(int x, int y) { return tm.getTileAtXY(x, y); }
	List<Match3TileScript> All() { return tm.getAllTiles(false); }
	int Count(TT t) { return tm.getTilesByType(t).Count; }
	/// <summary>
	/// Sends OnMouseDown as a real click would; DontRequireReceiver avoids an error when nothing
	/// handles it.
	/// </summary>
	void Click(Match3TileScript t) { t.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }

	/// <summary>Paints the board so that nothing matches: no three equal in a line.</summary>
	void Paint() { foreach (Match3TileScript t in All()) t.tileValue = P[(t.gridX + 2 * t.gridY) % 4]; }
	/// <summary>
	/// Resets every tile's type to NORMAL and keeps its value.
	/// </summary>
	void Normal() { foreach (Match3TileScript t in All()) t.setType(TT.NORMAL); }
	/// <summary>
	/// An off-board tile comes back null and counts as unmatchable, so callers need no bounds
	/// checks.
	/// </summary>
	bool Matchable(Match3TileScript t) { return t != null && t.tileType == TT.NORMAL && !t.ClickConsumeTile; }

	/// <summary>Whether three matchable runes of one value stand in a row or a column.</summary>
	bool AnyLineOfThree()
	{
		// Looks right and up from every tile; At returns null past the edge.
		foreach (Match3TileScript t in All())
			foreach (int[] d in new[] { new[] { 1, 0 }, new[] { 0, 1 } })
			{
				Match3TileScript b = At(t.gridX + d[0], t.gridY + d[1]), c = At(t.gridX + 2 * d[0], t.gridY + 2 * d[1]);
				if (Matchable(t) && Matchable(b) && Matchable(c) && b.tileValue == t.tileValue && c.tileValue == t.tileValue) return true;
			}
		return false;
	}

	/// <summary>The player's swap that makes a row of len "void" runes starting at (x, y).</summary>
	void PlayerMatch(int len, int x, int y)
	{
		// Paint's (x + 2y) % 4 changes the value at every step along a row or column, so no line
		// exists before the swap.
		Paint();
		// With len 3 at (0,0), voids go to (0,0), (1,0) and (2,1); swapping (2,1) with (2,0)
		// completes the row.
		for (int i = 0; i < len; i++) if (i != 2) At(x + i, y).tileValue = "void";
		At(x + 2, y + 1).tileValue = "void";
		Click(At(x + 2, y + 1));
		Click(At(x + 2, y));
	}

	[Fact]
	public void TileFreezer_Level22_EightFrozenAtStart_OneMoreOnThe16thPlayerMatch()
	{
		Battle(22);
		EngineHost.Step(0.02f);
		Assert.Equal(8, Count(TT.FROZEN));
		// Thaws the eight frozen tiles so the swaps can go through.
		Normal();
		List<int> frozenAfterPlayerPass = new List<int>();
		onPass = p => { if (p) frozenAfterPlayerPass.Add(Count(TT.FROZEN)); };
		for (int i = 0; i < 16; i++) { Normal(); PlayerMatch(3, 0, 0); }
		Assert.Equal(16, frozenAfterPlayerPass.Count);
		// new int[15] is fifteen zeros: no tile freezes during the first fifteen player passes.
		Assert.Equal(new int[15], frozenAfterPlayerPass.Take(15));
		Assert.Equal(1, frozenAfterPlayerPass[15]);
	}

	[Fact]
	public void TileLocker_Level26_LocksTopAndBottomTwoRows()
	{
		Battle(26);
		int h = tm.gameBoardHeight;
		foreach (Match3TileScript t in All())
			Assert.Equal(t.gridY < 2 || t.gridY >= h - 2 ? TT.LOCKED : TT.NORMAL, t.tileType);
	}

	[Fact]
	public void TileCorruptor_Level11_CorruptsOneTileAtStart()
	{
		Battle(11);
		// Exactly one tile carries the corrupt effect and the matching sprite.
		Assert.Single(All(), t => t.isAffected(Strings.TILE_EFFECT_CORRUPT));
		Assert.Single(All(), t => t.GetComponent<UISprite>().spriteName.EndsWith("_corrupt"));
	}

	[Fact]
	public void BlockedTileGenerator_Level41_GrowsAWallOnATimer_MatchClearsBlockedNeighbours()
	{
		Battle(41);
		// None at 4.9 s, one at 6.1 s, two adjacent at 11.6 s.
		EngineHost.RunFrames(49, 0.1f);
		Assert.Equal(0, Count(TT.BLOCKED));
		EngineHost.RunFrames(12, 0.1f);
		Assert.Equal(1, Count(TT.BLOCKED));
		EngineHost.RunFrames(55, 0.1f);
		List<Match3TileScript> wall = tm.getTilesByType(TT.BLOCKED);
		Assert.Equal(2, wall.Count);
		Assert.True(wall[0].isNeighbor(wall[1]));

		// A player match next to a blocked tile removes it.
		Normal();
		At(1, 1).setType(TT.BLOCKED);
		Match3TileScript blocked = At(1, 1);
		// The match takes row 0 at x 0 to 2, and (1,1) stands directly above (1,0).
		PlayerMatch(3, 0, 0);
		Assert.DoesNotContain(blocked, All());
		// So does a special rune clicked next to it.
		Normal();
		blocked = At(1, 0);
		blocked.setType(TT.BLOCKED);
		tm.createSpecialTileAt(Strings.SPECIAL_TILE_HEAL, 0, 0, null);
		Click(At(0, 0));
		Assert.DoesNotContain(blocked, All());
		// One two rows above the match is no neighbour: it only falls.
		Normal();
		blocked = At(1, 2);
		blocked.setType(TT.BLOCKED);
		// (1,2) is two rows above the match, and it falls one row into (1,1).
		PlayerMatch(3, 0, 0);
		Assert.Same(blocked, At(1, 1));
		// Two groups in one pass: what the first clears does not let the tiles fall before the second is heard.
		Normal();
		Paint();
		// Columns 1 and 3 hold three voids each, y 0 to 2: two groups in one pass.
		for (int y = 0; y < 3; y++) At(1, y).tileValue = At(3, y).tileValue = "void";
		At(0, 0).setType(TT.BLOCKED);
		blocked = At(3, 4);
		blocked.setType(TT.BLOCKED);
		tm.compressGameBoard(new List<Match3TileScript> { At(7, tm.gameBoardHeight - 1) });
		// (0,0) borders column 1's group and goes; (3,4) stands two rows above column 3's group,
		// so it stays and falls three rows to (3,1).
		Assert.Same(blocked, Assert.Single(tm.getTilesByType(TT.BLOCKED)));
		Assert.Same(blocked, At(3, 1));
	}

	[Fact]
	public void BlockedTileGenerator_Level46_SeedsTheBottomRowOfTheFirstRegionAfterFiveSeconds()
	{
		Battle(46);
		// After 5.2 s, one blocked tile on row 0 with x between 0 and 3.
		EngineHost.RunFrames(52, 0.1f);
		Match3TileScript seed = Assert.Single(tm.getTilesByType(TT.BLOCKED));
		Assert.Equal(0, seed.gridY);
		Assert.InRange(seed.gridX, 0, 3);
	}

	[Fact]
	public void PowerWellManager_Level37_TenWellsOnDistinctTiles()
	{
		Battle(37);
		EngineHost.Step(0.02f);
		Transform parent = tm.getTilesParent().transform;
		List<Vector3> wells = new List<Vector3>();
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).GetComponent<Match3TileScript>() == null) wells.Add(parent.GetChild(i).localPosition);
		Assert.Equal(10, wells.Count);
		// Keying on x and z shows the ten wells lie on ten different tiles.
		Assert.Equal(10, wells.Select(v => v.x + "," + v.z).Distinct().Count());
	}

	[Fact]
	public void SpecialTileGenerator_FourMatchPlacesTriad_FiveInARowPlacesTreasure()
	{
		Battle(2);
		// A row of four leaves a consumable triad rune at x 0; a row of five at (1..5, 2) leaves
		// treasure at x 1.
		PlayerMatch(4, 0, 0);
		Assert.Contains(All(), t => t.gridX == 0 && t.specialValue == Strings.SPECIAL_TILE_TRIAD && t.ClickConsumeTile);
		PlayerMatch(5, 1, 2);
		Assert.Contains(All(), t => t.gridX == 1 && t.specialValue == Strings.SPECIAL_TILE_TREASURE);
		Assert.Equal(TILE_GROUP_SHAPE.MATCH5, groups.Last(g => g.playerMatchedGroup).getNormalShape());
	}

	[Fact]
	public void MakeSpecialTile_And_Cheat_PutSpecialRunesOnTheBoard_WhichReplayTheirParticle()
	{
		Battle(2);
		Match3TileScript old = At(2, 2);
		old.gameObject.AddComponent<MakeSpecialTile>()._smallBomb = true;
		EngineHost.RunFrames(2, 0.02f);
		// The small-bomb flag replaces the tile object, so the old one is destroyed and a bomb
		// rune stands at (2,2).
		Assert.True(old == null);
		Assert.Equal(Strings.SPECIAL_TILE_SMALL_BOMB, At(2, 2).specialValue);

		Match3TileScript typed = At(0, 0);
		MakeSpecialTile mk = typed.gameObject.AddComponent<MakeSpecialTile>();
		// A type alone changes the tile in place, and the component then removes itself.
		mk.tileType = TT.FROZEN;
		EngineHost.RunFrames(2, 0.02f);
		Assert.Equal(TT.FROZEN, typed.tileType);
		Assert.EndsWith("_frozen", typed.GetComponent<UISprite>().spriteName);
		Assert.True(typed.GetComponent<MakeSpecialTile>() == null);

		// The cheat spawns one heal rune on the down arrow, and the board stays full.
		bfl.GetComponent<CheatsKeyPressScript>().runeSpawn = "heal";
		EngineHost.SetKey(KeyCode.DownArrow, true);
		EngineHost.Step(0.02f);
		EngineHost.SetKey(KeyCode.DownArrow, false);
		EngineHost.RunFrames(2, 0.02f);
		Assert.Single(All(), t => t.specialValue == Strings.SPECIAL_TILE_HEAL);
		Assert.Equal(tm.gameBoardWidth * tm.gameBoardHeight, All().Count);
	}

	[Fact]
	public void BoardQueries_ClipAtTheEdges()
	{
		Battle(2);
		int w = tm.gameBoardWidth, h = tm.gameBoardHeight;
		// Level 2's board is 6 by 6.
		Assert.Equal(new[] { 6, 6 }, new[] { w, h });
		Assert.Null(tm.getTileAtXY(-1, 0));
		Assert.Null(tm.getTileAtXY(w, 0));
		Assert.Null(tm.getTileAtXY(0, h));
		Assert.Same(tm.boardTiles[w - 1, h - 1], tm.getTileAtXY(w - 1, h - 1));
		// A 3 by 3 area starting at (-1,-1) is clipped to the 2 by 2 corner, which is 4 tiles.
		Assert.Equal(4, tm.getAllTilesXYWH(-1, -1, 3, 3, false).Count);
		Assert.Equal(2 * w, tm.getBottomRows(2).Count);
		Assert.Equal(3, tm.getBottomRowsXYWH(1, 1, 0, 3, 4).Count);
		At(0, 0).setType(TT.LOCKED);
		tm.createSpecialTileAt(Strings.SPECIAL_TILE_TRIAD, 1, 0, null);
		// After (0,0) was locked and (1,0) made a triad, passing true returns only 2 of the first
		// four tiles in row 0.
		Assert.Equal(2, tm.getAllTilesXYWH(0, 0, 4, 1, true).Count);
		Assert.Same(At(0, 0), Assert.Single(tm.getTilesByType(TT.LOCKED)));
	}

	[Fact]
	public void NewBoards_HoldNoLineOfThree()
	{
		Battle(2);
		for (int i = 0; i < 30; i++)
		{
			// Thirty rebuilds with the level's layout and tile set, none with a line.
			tm.buildBoard(bfl.battleLevel.gameBoardLayout, tm.currentTileSet);
			Assert.False(AnyLineOfThree());
		}
	}

	[Fact]
	public void Compress_TilesAboveFall_NewRunesFillTheTop()
	{
		Battle(2);
		Paint();
		Match3TileScript above = At(3, 1), gone = At(3, 0);
		List<Match3TileScript> incoming = null;
		Match3CallBackHandler inner = tm.tilesMatched;
		tm.tilesMatched = (g, n) => { incoming = n; inner(g, n); };
		// Removing (3,0) drops (3,1) into its place, and one new rune from TileSet.RUNES fills (3,
		// height - 1).
		tm.compressGameBoard(new List<Match3TileScript> { gone });
		Assert.Same(above, At(3, 0));
		Match3TileScript top = Assert.Single(incoming);
		Assert.Equal(3, top.gridX);
		Assert.Equal(tm.gameBoardHeight - 1, top.gridY);
		Assert.Contains(top.tileValue, TileSet.RUNES);
		Assert.Equal(tm.gameBoardWidth * tm.gameBoardHeight, All().Count);
	}

	[Fact]
	public void GroupShapes_LTSixAndEight_CascadesFireNoMissile()
	{
		Battle(2);
		Paint();
		// Row (0..2, 0) and column (0, 0..2) share the corner tile: five tiles in an L.
		foreach (int[] c in new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 0, 1 }, new[] { 0, 2 } }) At(c[0], c[1]).tileValue = "void";
		// An empty removal list still runs a pass, and its match is not the player's.
		tm.compressGameBoard(new List<Match3TileScript>());
		Assert.Equal(TILE_GROUP_SHAPE.MATCH5L, groups.First().getNormalShape());
		Assert.False(groups.First().playerMatchedGroup);
		groups.Clear();
		Paint();
		// Row (3..5, 2) with a stem down from (4,2) forms a T of five.
		foreach (int[] c in new[] { new[] { 3, 2 }, new[] { 4, 2 }, new[] { 5, 2 }, new[] { 4, 1 }, new[] { 4, 0 } }) At(c[0], c[1]).tileValue = "void";
		tm.compressGameBoard(new List<Match3TileScript>());
		Assert.Equal(TILE_GROUP_SHAPE.MATCH5T, groups.First().getNormalShape());
		Assert.Equal(5, groups.First().getAllCount());
		// A row of six, and with two more above and below its end, eight.
		foreach (TILE_GROUP_SHAPE shape in new[] { TILE_GROUP_SHAPE.MATCH6, TILE_GROUP_SHAPE.MATCH8PLUS })
		{
			groups.Clear();
			Paint();
			for (int x = 0; x < 6; x++) At(x, 4).tileValue = "void";
			if (shape == TILE_GROUP_SHAPE.MATCH8PLUS) At(0, 3).tileValue = At(0, 5).tileValue = "void";
			tm.compressGameBoard(new List<Match3TileScript>());
			Assert.Equal(shape, groups.First().getNormalShape());
		}
		// None of these matches, none of them the player's, launched a missile.
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(MissileController)));
	}

	[Fact]
	public void Swap_ThatMatchesNothingSwapsBack_AndOnlyNormalTilesSwap()
	{
		Battle(2);
		Paint();
		Match3TileScript a = At(0, 0), b = At(1, 0);
		// Painted tiles match nothing, so a and b swap back and no group is formed.
		Click(a); Click(b);
		Assert.Same(a, At(0, 0));
		Assert.Same(b, At(1, 0));
		Assert.Empty(groups);
		// Only a tile beside the chosen one swaps: not a diagonal, nor one two away.
		At(0, 0).tileValue = At(1, 0).tileValue = At(3, 1).tileValue = At(2, 2).tileValue = "void";
		Click(At(2, 0)); Click(At(3, 1));
		Click(At(2, 0)); Click(At(2, 2));
		Assert.Empty(groups);
		// A locked rune, or three special runes of a kind, in a line do not match.
		At(2, 0).tileValue = "void";
		At(2, 0).setType(TT.LOCKED);
		for (int x = 0; x < 3; x++) tm.createSpecialTileAt(Strings.SPECIAL_TILE_TRIAD, x, 4, null);
		tm.compressGameBoard(new List<Match3TileScript>());
		Assert.Empty(groups);
		At(2, 0).setType(TT.NORMAL);

		// Would match, but a locked tile does not swap.
		Paint();
		At(0, 0).tileValue = At(1, 0).tileValue = At(2, 1).tileValue = "void";
		Match3TileScript locked = At(2, 1);
		locked.setType(TT.LOCKED);
		// (2,1) is locked, so the swap is refused and it stays in place.
		Click(locked); Click(At(2, 0));
		Assert.Same(locked, At(2, 1));
		Assert.Empty(groups);
		// Nor one that locks after it was chosen (a wall or frost reaching it): the next click chooses anew.
		Match3TileScript chosen = At(2, 0);
		chosen.setType(TT.LOCKED);
		locked.setType(TT.NORMAL);
		// The chosen (2,0) is now locked, so clicking (2,1) makes no swap.
		Click(locked);
		Assert.Same(chosen, At(2, 0));
		Assert.Empty(groups);
		chosen.setType(TT.NORMAL);
		Click(locked); Click(chosen);

		// While the game is paused, clicks do nothing.
		locked.setType(TT.NORMAL);
		bfl.PauseGame(true);
		// Paused, the click leaves (2,1) in place; unpaused, the same click gives a match.
		Click(locked);
		Assert.Same(locked, At(2, 1));
		Assert.Empty(groups);
		bfl.PauseGame(false);
		Click(locked);
		Assert.NotEmpty(groups);
	}

	[Fact]
	public void SpecialRunes_AreConsumedByAClick_BombsClearAround_HealHealsTheTowerUpToItsMaximum()
	{
		Battle(5);
		foreach (string bomb in new[] { Strings.SPECIAL_TILE_SMALL_BOMB, Strings.SPECIAL_TILE_ULTRA_BOMB })
		{
			// Blast radius: 1 for the small bomb, 2 for the ultra bomb, a square of side 2r + 1
			// around (3,3).
			int r = bomb == Strings.SPECIAL_TILE_SMALL_BOMB ? 1 : 2;
			Paint();
			groups.Clear();
			// Two void runes above the blast fall beside a third and match in turn.
			At(1, 2).tileValue = At(2, 5).tileValue = At(3, 5).tileValue = "void";
			tm.createSpecialTileAt(bomb, 3, 3, null);
			List<Match3TileScript> area = tm.getAllTilesXYWH(3 - r, 3 - r, 2 * r + 1, 2 * r + 1, false);
			// The tile just left of the blast, at (1,3) for r = 1.
			Match3TileScript outside = At(3 - r - 1, 3);
			Click(At(3, 3));
			Assert.All(area, t => Assert.DoesNotContain(t, All()));
			Assert.True(All().Contains(outside) || groups.Exists(g => g.tiles.Contains(outside)), "only a match takes a tile outside the blast");
			Assert.Equal(tm.gameBoardWidth * tm.gameBoardHeight, All().Count);
			Assert.False(AnyLineOfThree());
		}

		Paint();
		bfl.battleLevel.towerHPMax = 100;
		bfl.battleLevel.towerHP = 50;
		tm.createSpecialTileAt(Strings.SPECIAL_TILE_HEAL, 0, 0, null);
		Match3TileScript heal = At(0, 0), right = At(1, 0);
		// The heal takes the tower from 50 to 60, removes only the heal rune, and completes level
		// 5's quest.
		Click(heal);
		Assert.Equal(60, bfl.battleLevel.towerHP);
		Assert.DoesNotContain(heal, All());
		Assert.Contains(right, All());
		Assert.True(bfl.questManager.isQuestOver);
		// Not beyond the tower's maximum.
		bfl.battleLevel.towerHP = 95;
		tm.createSpecialTileAt(Strings.SPECIAL_TILE_HEAL, 0, 0, null);
		// From 95 the heal stops at the maximum of 100.
		Click(At(0, 0));
		Assert.Equal(100, bfl.battleLevel.towerHP);
	}

	[Fact]
	public void Match_StepsNeighbouringLockedAndFrozenTilesTowardNormal()
	{
		Battle(2);
		Normal();
		Match3TileScript dbl = At(0, 1), frozen = At(1, 1), locked = At(3, 0), far = At(5, 0);
		List<TT> seen = null;
		onPass = p => { if (p) seen = new List<TT> { dbl.tileType, frozen.tileType, locked.tileType, far.tileType }; };
		dbl.setType(TT.DOUBLE_LOCKED); frozen.setType(TT.FROZEN); locked.setType(TT.LOCKED); far.setType(TT.LOCKED);
		// The match on row 0 steps (0,1) from double locked to locked, thaws (1,1), unlocks (3,0)
		// beside the row's end, and leaves (5,0) locked.
		PlayerMatch(3, 0, 0);
		Assert.Equal(new List<TT> { TT.LOCKED, TT.NORMAL, TT.NORMAL, TT.LOCKED }, seen);
	}

	[Fact]
	public void RuneMatchQuest_CountsThePlayersMatchesOfItsRuneAndSize()
	{
		Battle(4);
		RuneMatchQuest q = Assert.IsType<RuneMatchQuest>(bfl.questManager.quest);
		// The asserts show what this setting means: a row of three counts, a row of four does not,
		// and the second row of three ends the quest.
		Assert.True(q.initFromString("void:3:2"));
		PlayerMatch(3, 0, 0);
		PlayerMatch(4, 0, 3);
		Assert.Equal(1, q.matchesCurrent);
		Assert.False(bfl.questManager.isQuestOver);
		PlayerMatch(3, 2, 2);
		Assert.True(bfl.questManager.isQuestOver);
	}
}
