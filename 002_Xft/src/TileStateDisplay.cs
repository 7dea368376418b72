using System;
using UnityEngine;

public class TileStateDisplay : MonoBehaviour
{
	public void updateDisplay(Match3TileScript tile) { throw new NotImplementedException(); }
}
