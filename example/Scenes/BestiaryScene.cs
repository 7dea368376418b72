using UnityEngine;

public static class BestiaryScene
{
	public static void Build()
	{
	}
}
