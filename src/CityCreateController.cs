using UnityEngine;

/// <summary>
/// The city creation scene: the player names the new city and Create founds it, saves it and goes
/// to the home city.
/// </summary>
public class CityCreateController : TOEMonoBehavior
{
	public UIInput cityNameInput;

	public void OnCreateButton()
	{
		string cityName = cityNameInput.text.Trim();
		// An empty name means "no city" (see the system menu's Play), so a blank one founds nothing;
		// a city once founded (a second click while the scene fades out) is not founded again.
		if (cityName.Length == 0 || !string.IsNullOrEmpty(getPlayerData().cityName))
		{
			return;
		}
		getPlayerData().cityName = cityName;
		if (StartCityCheat.instance != null)
		{
			StartCityCheat.instance.CityCreated();
		}
		// The first save names the city's file and records it as the last played.
		getGM().savePlayerData();
		getGM().LoadLevel(Strings.SCENE_CITY);
	}
}
