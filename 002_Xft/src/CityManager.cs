using UnityEngine;

/// <summary>
/// The city's building lots; they stay closed until the library first reaches level 1.
/// </summary>
public class CityManager : MonoBehaviour
{
	public GameObject[] lots;

	public void openAllLots()
	{
		for (int i = 0; i < lots.Length; i++)
		{
			lots[i].SetActive(true);
		}
	}
}
