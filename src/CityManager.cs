using UnityEngine;

/// <summary>
/// The city's building lots; they stay closed until the library first reaches level 1.
/// </summary>
public class CityManager : MonoBehaviour
{
	public GameObject[] lots;

	void Start()
	{
		// A library already at level 1 opened the lots before this load of the city.
		if (TOEMonoBehavior.GLOBAL_MANAGER.playerData.getBuilding(BuildingTypes.LIBRARY).buildingLevel >= 1) openAllLots();
	}

	public void openAllLots()
	{
		for (int i = 0; i < lots.Length; i++)
		{
			lots[i].SetActive(true);
		}
	}
}
