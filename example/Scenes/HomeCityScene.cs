using UnityEngine;

public static class HomeCityScene
{
	public static void Build()
	{
	}
}
