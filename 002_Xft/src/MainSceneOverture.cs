using System;
using UnityEngine;

public static class MainSceneOverture
{
	public static void StartOverture() { throw new NotImplementedException(); }
}
