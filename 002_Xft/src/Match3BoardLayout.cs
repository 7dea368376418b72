using System;
using UnityEngine;

public class Match3BoardLayout
{
	public Rect[] regions;
	public int boardWidth;
	public int boardHeight;
}
