using System;
using UnityEngine;

public class BeastManager
{
	public bool ownsBeast(string name) { throw new NotImplementedException(); }
	public MobBestiaryData getBeast(string name, bool b) { throw new NotImplementedException(); }
}
