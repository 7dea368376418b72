using UnityEngine;

/// <summary>
/// City creation: the name field and the Create button, and the start-city cheat as a development
/// build's scene holds it, its lists filled from the shipped data.
/// </summary>
public static class CityCreateScene
{
	public static void Build()
	{
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddCamera("Main Camera");

		GameObject ui = new GameObject("CityCreate");
		ui.AddComponent<CityCreateController>().cityNameInput = MainScene.Child(ui, "NameInput").AddComponent<UIInput>();
		MainScene.Button(ui, "CreateButton", ui, "OnCreateButton");

		StartCityCheat cheat = new GameObject("StartCityCheat").AddComponent<StartCityCheat>();
		cheat.StartingGear = new[] { Item("Catapult", true, 3) };
		cheat.SpellsKnown = new[] { Item("Fire Ball", true, 0), Item("Heal", true, 0), Item("Freeze", true, 0) };
		cheat.StartingTroops = new[] { Item("Archer", true, 5) };
		// Count is the building's level.
		cheat.Init_Buildings = new[] { Item("Farm", false, 2), Item("Lumber_Mill", false, 2), Item("Foundry", false, 1), Item("Granary", false, 1) };
	}

	static StartCityCheat.ItemCount Item(string name, bool equipped, int count)
	{
		return new StartCityCheat.ItemCount { Name = name, Equipped = equipped, Count = count };
	}
}
