using System.Collections.Generic;

/// <summary>
/// The building orders watched for completion; the city HUD starts with an empty list.
/// </summary>
public static class OrderWatcher
{
	private static List<BuildingInfo> watchList = new List<BuildingInfo>();

	public static void ClearWatchList()
	{
		watchList.Clear();
	}
}
