using UnityEngine;

public static class ConquestMapScene
{
	public static void Build()
	{
	}
}
