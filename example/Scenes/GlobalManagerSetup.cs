using UnityEngine;

/// <summary>The prefabs/_GlobalManager prefab that GlobalManagerInstancer instantiates.</summary>
public static class GlobalManagerSetup
{
	public static void RegisterPrefab()
	{
	}
}
