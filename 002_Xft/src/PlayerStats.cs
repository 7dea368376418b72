using System;
using UnityEngine;

public class PlayerStats
{
	public object getConquestTotals() { throw new NotImplementedException(); }
	public int getHighestLevelBeaten() { throw new NotImplementedException(); }
}
