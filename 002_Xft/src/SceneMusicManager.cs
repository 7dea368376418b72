using System;
using UnityEngine;

public static class SceneMusicManager
{
	public static void StartPlaying() { throw new NotImplementedException(); }
}
