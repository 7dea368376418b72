using System;
using UnityEngine;

// The start: does Unity's part (builds a scene's objects, runs frames) for this game's scripts.
public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("Host: not written yet");
		return 0;
	}
}
