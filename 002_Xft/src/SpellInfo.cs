using System;
using UnityEngine;

public class SpellInfo : ItemInfo
{
	public int runesToMatch;
}
