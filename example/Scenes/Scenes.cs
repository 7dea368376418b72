using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes of the game as the host builds them: Application.LoadLevel(name) and the host's
/// "load" command both come here. Each scene's objects are built by its own file.
/// </summary>
public static class Scenes
{
	public static readonly string[] Names = {
		Strings.SCENE_MAIN, Strings.SCENE_CITY, Strings.SCENE_CONQUEST, Strings.SCENE_BATTLE,
		Strings.SCENE_BESTIARY, Strings.SCENE_CREDITS, Strings.SCENE_CITY_CREATE, Strings.SCENE_CITY_MANAGE };

	/// <summary>Builds the objects of a scene; CityManage (no scripts in this code) stays empty.</summary>
	public static void Build(string name)
	{
		if (name == Strings.SCENE_MAIN) MainScene.Build();
		else if (name == Strings.SCENE_CITY) HomeCityScene.Build();
		else if (name == Strings.SCENE_CONQUEST) ConquestMapScene.Build();
		else if (name == Strings.SCENE_BATTLE) BattleScene.Build();
		else if (name == Strings.SCENE_BESTIARY) BestiaryScene.Build();
		else if (name == Strings.SCENE_CREDITS) CreditsScene.Build();
		else if (name == Strings.SCENE_CITY_CREATE) CityCreateScene.Build();
	}
}
