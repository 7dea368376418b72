using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The credits: a wall of citizens (CreditsCitizenManager and its FillRegions), the camera flying
/// in and then round a loop (CreditsFlyCameraSetup with two PathBuilders), the image sequence with
/// its two textures and labels, and the escape hint label (CreditsEscapeHelper).
/// </summary>
public static class CreditsScene
{
	public static readonly string[] IMAGE_TEXTS = { "The city", "The battles", "The bestiary" };

	public static void Build()
	{
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddSystemMenu();
		Camera cam = MainScene.AddCamera("Main Camera");
		GameObject camObj = cam.gameObject;
		// In front of the wall, looking back at it (the citizens face z 10.62).
		camObj.transform.position = new Vector3(0f, 2f, 20f);
		camObj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

		// The citizens' wall: three regions stacked upwards, four spots each.
		GameObject citizen = EngineHost.NewPrefab("Prefabs/Credits/Citizen");
		citizen.AddComponent<Citizen>();
		// Every citizen has a collider: Citizen.Update casts the mouse's ray at it.
		citizen.AddComponent<BoxCollider>();
		GameObject managerObj = new GameObject("_CitizenManager");
		CreditsCitizenManager manager = managerObj.AddComponent<CreditsCitizenManager>();
		manager.regionFillers = new FillRegion[3];
		for (int r = 0; r < manager.regionFillers.Length; r++)
		{
			FillRegion region = MainScene.Child(managerObj, "Region" + r).AddComponent<FillRegion>();
			region.citizenPrefab = citizen;
			region.regionPopulation = new List<Citizen>();
			region.allowedActions = new List<CITIZEN_ACTION>();
			region.Min_Pop = 2;
			region.Max_Pop = 4;
			region.regionHeight = 1.2f;
			region.regionPositions = new CitizenRegionPosition[4];
			for (int i = 0; i < 4; i++)
			{
				region.regionPositions[i] = new CitizenRegionPosition();
				region.regionPositions[i].position = new Vector3(i - 1.5f, 0f, 0f);
				region.regionPositions[i].preferredAction = CITIZEN_ACTION.IDLE;
			}
			manager.regionFillers[r] = region;
		}

		// The camera's flight: in towards the wall, then round a closed loop.
		GameObject flyObj = new GameObject("_FlyCamera");
		CreditsFlyCameraSetup fly = flyObj.AddComponent<CreditsFlyCameraSetup>();
		fly.mainCamera = cam;
		fly.intoPath = Paths(flyObj, "IntoPath", new Vector3(0f, 2f, 14f), new Vector3(0f, 1.8f, 10.62f));
		fly.loopPath = Paths(flyObj, "LoopPath", new Vector3(1f, 1.8f, 10.62f), new Vector3(1f, 2.4f, 10.62f),
			new Vector3(-1f, 2.4f, 10.62f), new Vector3(-1f, 1.8f, 10.62f), new Vector3(0f, 1.8f, 10.62f));

		// The images, coming in from the lower left onto two alternating textures and labels.
		GameObject ui = new GameObject("CreditsUI");
		CreditsImageSequence seq = ui.AddComponent<CreditsImageSequence>();
		seq.imageTextures = new UITexture[2];
		seq.imageLabels = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			seq.imageTextures[i] = MainScene.Child(ui, "CreditsImage" + i).AddComponent<UITexture>();
			seq.imageLabels[i] = MainScene.Child(ui, "CreditsLabel" + i).AddComponent<UILabel>();
		}
		seq.imageStartPosition = new Vector3(-900f, -600f, 0f);
		seq.labelStartPosition = new Vector3(0f, -700f, 0f);
		seq.images = new CreditsImageInfo[IMAGE_TEXTS.Length];
		for (int i = 0; i < IMAGE_TEXTS.Length; i++)
		{
			seq.images[i] = new CreditsImageInfo();
			seq.images[i].image = new Texture2D(256, 256);
			seq.images[i].text = IMAGE_TEXTS[i];
		}

		// The hint label; its helper's Awake reads the label, so it is wired while inactive.
		GameObject hint = MainScene.Child(ui, "EscapeLabel");
		hint.SetActive(false);
		CreditsEscapeHelper helper = hint.AddComponent<CreditsEscapeHelper>();
		helper.Label = hint.AddComponent<UILabel>();
		helper.Label.text = "Press Escape to leave the credits";
		helper.HoldTime = 3f;
		hint.SetActive(true);
	}

	static PathBuilder Paths(GameObject parent, string name, params Vector3[] points)
	{
		PathBuilder builder = MainScene.Child(parent, name).AddComponent<PathBuilder>();
		builder.paths = new Pather.Path[] { HomeCityScene.Path(points) };
		return builder;
	}

}
