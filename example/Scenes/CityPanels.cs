using UnityEngine;

/// <summary>The city's building and unit panels (upgrade, unit costs, Town Hall icons).</summary>
public static class CityPanels
{
	public static void Add(Transform uiRoot)
	{
	}
}
