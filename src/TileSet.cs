using System;
using UnityEngine;

/// <summary>The tile prefabs of a board: one rune tile (its value is set per tile) and one per special rune.</summary>
public class TileSet
{
	public static string[] RUNES = { "fire", "water", "earth", "air", "void" };
	private string path;
	
	public TileSet(string prefabPath)
	{
		path = prefabPath;
	}
	
	public GameObject getRuneTile()
	{
		return Resources.Load(path + "Rune") as GameObject;
	}
	
	public GameObject getSpecialTileByName(string name)
	{
		return Resources.Load(path + name) as GameObject;
	}
}
