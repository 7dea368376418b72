using System;
using UnityEngine;

public class BattleScript : MonoBehaviour
{
	public void Execute() { throw new NotImplementedException(); }
}
