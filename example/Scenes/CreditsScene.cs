using UnityEngine;

public static class CreditsScene
{
	public static void Build()
	{
	}
}
