/// <summary>
/// Declares a callback handed the Match3TileScript that was clicked.
/// </summary>
public delegate void TileClickedHandler(Match3TileScript tile);
