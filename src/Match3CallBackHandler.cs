/*
 * Declares a callback handed the matched tile groups and their replacement tiles.
 */
using System.Collections.Generic;

public delegate void Match3CallBackHandler(List<MatchedTileGroup> tiles, List<Match3TileScript> replacementTiles);
