using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bestiary: the desk (_GameLogic with the scene and HUD controllers, the pedestal, the gem
/// buttons and lights), the book (BestiaryController, its opening animation, the page prefab, the
/// card atlas and the click colliders) and the mob prefabs that the pedestal shows.
/// </summary>
public static class BestiaryScene
{
	public const int CARD_W = 216, CARD_H = 256, ATLAS_COLS = 2, ATLAS_ROWS = 8;
	public static readonly Color32 PAGE_COLOR = new Color32(255, 255, 255, 255);
	const float BOOK_PER_PIXEL = 0.32f / 1024;

	public static void Build()
	{
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		MainScene.AddSystemMenu();
		MainScene.AddTutorialPanel("Bestiary", 1);

		Camera cam = MainScene.AddCamera("Main Camera");
		GameObject camObj = cam.gameObject;
		camObj.transform.position = new Vector3(0f, 0.304f, -0.79f);

		// The desk.
		GameObject logic = new GameObject("_GameLogic");
		BestiarySceneController scene = logic.AddComponent<BestiarySceneController>();
		BestiaryHUDController hud = logic.AddComponent<BestiaryHUDController>();
		scene.mainCam = cam;
		GameObject pedestal = MainScene.Child(logic, "MobPedestal");
		pedestal.transform.localPosition = new Vector3(0f, 0.25f, 0.3f);
		scene.MobPedestal = pedestal.transform;
		scene.MobContainer = MainScene.Child(pedestal, "MobContainer").transform;
		hud.MobInfoPanel = MainScene.Child(logic, "MobInfoPanel").AddComponent<UIPanel>();
		hud.MobName = MainScene.Child(hud.MobInfoPanel.gameObject, "MobName").AddComponent<UILabel>();
		hud.MobDesc = MainScene.Child(hud.MobInfoPanel.gameObject, "MobDesc").AddComponent<UILabel>();
		foreach (string gem in new string[] { "Idle", "Walk", "Attack", "Death" })
			MainScene.Child(logic, "GemSelection_" + gem);
		// The desk buttons stand in a row before the pedestal: the rotate buttons at the ends, the gems between.
		string[] buttons = { "RotateLeft", "gem1", "gem2", "gem3", "gem4", "gem7", "RotateRight" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject b = MainScene.Child(logic, buttons[i]);
			b.transform.localPosition = new Vector3((i - 3) * 0.06f, 0.2f, 0.1f);
			b.AddComponent<BoxCollider>().size = new Vector3(0.04f, 0.04f, 0.04f);
			b.AddComponent<DeskButtonHandler>();
		}

		// The book. Its colliders are children, so their clicks reach the controller upwards.
		GameObject bookObj = new GameObject("Bestiary");
		BestiaryController book = bookObj.AddComponent<BestiaryController>();
		book.TheBook = MainScene.Child(bookObj, "Book");
		Animation opening = book.TheBook.AddComponent<Animation>();
		opening.clip = new AnimationClip("OpenBook", 1f);
		opening.playAutomatically = false;
		book.TurnablePage = PagePrefab();
		book.BlankPage = Filled(new Texture2D(1024, 1024), PAGE_COLOR);
		book.CardMaterial = new Material("CardMaterial");
		book.CardTexture = new Texture2D(1, 1);
		book.MobNames = new Texture2D(1, 1);
		book.MobCardAtlas = MainScene.Child(bookObj, "MobCardAtlas");
		book.ColliderItems = MainScene.Child(bookObj, "ColliderItems");
		// The page-turn colliders lie on the book's outer edges, past the spine (world x within 0.04 of
		// the middle), where a click turns no page.
		foreach (int side in new int[] { -1, 1 })
		{
			GameObject edge = MainScene.Child(book.ColliderItems, side < 0 ? "TurnPagesLeft" : "TurnPagesRight");
			edge.transform.localPosition = new Vector3(side * 0.1f, 0f, 0f);
			edge.AddComponent<BoxCollider>().size = new Vector3(0.12f, 0.01f, 0.32f);
		}
		// The card colliders lie a little above them, over the card slots that the page painter
		// fills (BestiaryController.setPageCards: 216x256 pixels from x 40 and 572, y 632 down by
		// 296, on the 1024-pixel spread that spans 0.32 of the world).
		for (int i = 1; i <= 6; i++)
			foreach (int side in new int[] { -1, 1 })
			{
				GameObject card = MainScene.Child(book.ColliderItems, (side < 0 ? "CardLeft" : "CardRight") + i);
				float cardX = (side < 0 ? 40 : 572) + (i - 1) % 2 * 216 + 108, cardY = 632 - (i - 1) / 2 * 296 + 128;
				card.transform.localPosition = new Vector3((cardX - 512) * BOOK_PER_PIXEL, 0.001f, (cardY - 512) * BOOK_PER_PIXEL);
				card.AddComponent<BoxCollider>().size = new Vector3(216 * BOOK_PER_PIXEL, 0.01f, 256 * BOOK_PER_PIXEL);
			}
		foreach (BoxCollider c in book.ColliderItems.GetComponentsInChildren<BoxCollider>())
			c.gameObject.AddComponent<BookClickHandler>();

		// The card atlas: 2048 rows high as the page painter reads it; each sprite gets one of the
		// grid's cards, a card being one plain colour (CardColor).
		List<string> sprites = new List<string>();
		for (int i = 1; i <= 14; i++)
			sprites.Add("Unknown_Sketch" + i);
		foreach (MobInfo mob in GameDataManager.Instance().mobData)
		{
			if (mob == null || !mob.canDropScroll)
				continue;
			sprites.Add(mob.cardSpriteName);
			MobPrefab(mob.prefabName);
		}
		UIAtlas atlas = book.MobCardAtlas.AddComponent<UIAtlas>();
		Texture2D atlasTex = new Texture2D(CARD_W * ATLAS_COLS, 2048);
		Color32[] px = new Color32[atlasTex.width * atlasTex.height];
		for (int i = 0; i < px.Length; i++)
		{
			int cell = (2048 - 1 - i / atlasTex.width) / CARD_H * ATLAS_COLS + (i % atlasTex.width) / CARD_W;
			px[i] = CardColor(cell);
		}
		atlasTex.SetPixels32(px);
		atlas.texture = atlasTex;
		for (int i = 0; i < sprites.Count; i++)
		{
			int cell = i % (ATLAS_COLS * ATLAS_ROWS);
			UIAtlas.Sprite s = new UIAtlas.Sprite();
			s.name = sprites[i];
			s.outer = new Rect((cell % ATLAS_COLS) * CARD_W, (cell / ATLAS_COLS) * CARD_H, CARD_W, CARD_H);
			atlas.spriteList.Add(s);
		}
	}

	/// <summary>The colour of the atlas card in a grid cell (row from the top, then column).</summary>
	public static Color32 CardColor(int cell)
	{
		return new Color32((byte)(16 * cell), 64, 128, 255);
	}

	/// <summary>A turnable page: its curl and turn clips and the page renderer that gets the cards.</summary>
	static GameObject PagePrefab()
	{
		GameObject page = EngineHost.NewPrefab("Prefabs/Bestiary/TurnablePage");
		page.AddComponent<TurnPageController>();
		Animation anim = page.AddComponent<Animation>();
		foreach (string clip in new string[] { "CurlRightPage", "CurlLeftPage", "TurnRightPage", "TurnPageLeft" })
			anim.AddClip(new AnimationClip(clip, 0.5f), clip);
		MeshRenderer r = MainScene.Child(page, "TurnPage").AddComponent<MeshRenderer>();
		r.materials = new Material[] { new Material("PageMaterial") };
		return page;
	}

	/// <summary>A mob model for the pedestal with the four clips that the desk gems play.</summary>
	static void MobPrefab(string prefabName)
	{
		GameObject mob = EngineHost.NewPrefab("Prefabs/Mobs/" + prefabName);
		Animation anim = mob.AddComponent<Animation>();
		foreach (string clip in new string[] { "Idle", "Walk", "Attack", "Death" })
			anim.AddClip(new AnimationClip(clip, 1f), clip);
	}

	static Texture2D Filled(Texture2D tex, Color32 color)
	{
		Color32[] px = new Color32[tex.width * tex.height];
		for (int i = 0; i < px.Length; i++)
			px[i] = color;
		tex.SetPixels32(px);
		return tex;
	}

}
