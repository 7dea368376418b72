using System;
using UnityEngine;

public class InfinityTowerData
{
	public string selectedTower;
}
