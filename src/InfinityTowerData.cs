using System;
using UnityEngine;

/// <summary>
/// The current infinity tower run: the board layout chosen for it.
/// </summary>
[Serializable]
public class InfinityTowerData
{
	public string selectedTower;
}
