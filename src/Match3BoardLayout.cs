using System;
using UnityEngine;

/// <summary>
/// The shape of a level's board: its size in tiles and its regions (null for the whole board).
/// </summary>
public class Match3BoardLayout
{
	public Rect[] regions;
	public int boardWidth;
	public int boardHeight;
}
