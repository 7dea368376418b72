/*
 * Creates a prefab named prefabs/_GlobalManager holding a GlobalManager, and fills its references
 * with two more named prefabs (the scene-change one given a FadeBetweenScenes) and a new 32x32
 * texture as the cursor.
 */
using UnityEngine;

/// <summary>The prefabs/_GlobalManager prefab that GlobalManagerInstancer instantiates.</summary>
public static class GlobalManagerSetup
{
	public static void RegisterPrefab()
	{
		GameObject prefab = EngineHost.NewPrefab("prefabs/_GlobalManager");
		GlobalManager gm = prefab.AddComponent<GlobalManager>();
		gm.CameraBlockerQuad = EngineHost.NewPrefab("prefabs/CameraBlockerQuad");
		gm.SceneChangePrefab = EngineHost.NewPrefab("prefabs/SceneChange");
		gm.SceneChangePrefab.AddComponent<FadeBetweenScenes>();
		gm.generalCursor = new Texture2D(32, 32);
	}
}
