using System;
using UnityEngine;

public class BattleHUD
{
	public FloatingDamageLabelController showBattlefieldLabel(Vector3 pos, string text) { throw new NotImplementedException(); }
}
