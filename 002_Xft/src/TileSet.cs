using System;
using UnityEngine;

public class TileSet
{
	public GameObject getSpecialTileByName(string name) { throw new NotImplementedException(); }
}
