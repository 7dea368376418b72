using System;
using UnityEngine;

public class GearInfo : ItemInfo
{
	public float cooldown;
	public int ore;
	public int wood;
}
