/*
 * Drives the bestiary, credits and conquest-map scenes through the engine host, checking what they
 * draw and how they answer clicks, keys and elapsed time. Every test starts with Load, which
 * resets the shared world and static game flags, routes scene builds through Scenes.Build while
 * recording each scene name, loads the scene, marks its tutorial viewed and steps one frame. The
 * helpers then find objects by name, send them messages, and step the engine in fixed DT frames
 * until a condition holds. Static state is shared between tests, so Load must run before a test
 * touches any scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The conquest map, the bestiary and the credits, in scenes built as the host builds them.
public class BookTests
{
	/// <summary>
	/// Fixed frame time in seconds for every engine step, so frame counts below convert to time: 75
	/// frames make 7.5 seconds.
	/// </summary>
	const float DT = 0.1f;
	/// <summary>
	/// Scene names passed to the host's scene builder, in load order, so a test can see which scene
	/// was asked for.
	/// </summary>
	List<string> loads = new List<string>();

	void Load(string scene)
	{
		// The resets run before LoadLevel so the new scene does not inherit a modal, a pause or a
		// citizen manager from an earlier test.
		DataTests.NewWorld();
		TOEMonoBehavior.currentModal = null;
		TOEMonoBehavior.isGamePaused = false;
		CitizenManager.instance = null;
		GlobalManagerSetup.RegisterPrefab();
		EngineHost.SceneBuilder = s => { loads.Add(s); Scenes.Build(s); };
		Application.LoadLevel(scene);
		// Runs after the load but before the first step, so the scene's first update already sees
		// its tutorial as viewed.
		Player.setTutorialViewed(scene);
		EngineHost.Step(DT);
	}

	/// <summary>
	/// Fails the test with an exception at this point if no object has that name.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// DontRequireReceiver lets a message reach an object that has no handler without raising an
	/// error. Clicks that should do nothing are therefore judged only by their effects.
	/// </summary>
	static void Send(string name, string msg) { GameObject.Find(name).SendMessage(msg, SendMessageOptions.DontRequireReceiver); }
	static PlayerInfo Player { get { return TOEMonoBehavior.GLOBAL_MANAGER.playerData; } }

	/// <summary>
	/// Steps at most max frames, stopping as soon as done holds, then asserts done. With the
	/// default 1000 frames, the wait is capped at 100 simulated seconds. done is called once more
	/// after the loop, so it must give the same answer without a step in between.
	/// </summary>
	static void StepUntil(Func<bool> done, int max = 1000)
	{
		for (int i = 0; i < max && !done(); i++) EngineHost.Step(DT);
		Assert.True(done());
	}

	// --- bestiary ---

	List<MobInfo> minions;

	/// <summary>The bestiary with its first page added and the camera zoomed in on the book.</summary>
	void Bestiary(params int[] ownedMinions)
	{
		Load(Strings.SCENE_BESTIARY);
		// Mobs that can drop a scroll and are not bosses, kept in data order; card slots are
		// expected to follow this order.
		minions = TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager.mobData
			.Where(m => m != null && m.canDropScroll && !m.isBoss).ToList();
		// Each owned minion gets 7 plus its index in kills, so Bestiary(0) gives minion 0 a kill
		// count of 7.
		foreach (int i in ownedMinions) Player.bestiary.getBeast(minions[i].name, true).beastKills = 7 + i;
		// Cards and edges are clicked only after the zoom-in has finished and the right page
		// exists.
		StepUntil(() => Find<BestiarySceneController>("_GameLogic").zoomedIn && GameObject.Find("PageRightSide") != null);
	}

	void Mouse(float screenX)
	{
		// screenX is a fraction of the screen width, at half the height; 0.5 puts the mouse in the
		// middle of the book. One step lets the scene read the new position.
		EngineHost.SetMousePosition(new Vector3(Screen.width * screenX, Screen.height * 0.5f, 0f));
		EngineHost.Step(DT);
	}

	/// <summary>A click on a page-turn edge of the book, the mouse over it as the host's click puts it.</summary>
	static void ClickEdge(string side)
	{
		GameObject edge = GameObject.Find("TurnPages" + side);
		// The turn depends on where the mouse is, so the mouse is moved to the edge's screen point
		// before OnMouseDown is sent. Ten frames then let the turn finish.
		EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(edge.transform.position));
		edge.SendMessage("OnMouseDown");
		EngineHost.RunFrames(10, DT);
	}

	/// <summary>
	/// Reads whether the highlight child named GemSelection_ followed by the animation name is
	/// active under _GameLogic.
	/// </summary>
	static bool Gem(string name) { return GameObject.Find("_GameLogic").transform.Find("GemSelection_" + name).gameObject.activeSelf; }

	static Texture2D PageTexture(string page)
	{
		// The painted page is the last material on the page's TurnPage renderer.
		Material[] mats = GameObject.Find(page).transform.Find("TurnPage").renderer.materials;
		return (Texture2D)mats[mats.Length - 1].GetTexture("_MainTex");
	}

	/// <summary>
	/// Pixel corners of the twelve card slots on a page texture; the tests sample each slot 5
	/// pixels inside its corner. Entries 0 to 5 belong to right-page cards and entries 6 to 11 to
	/// left-page cards.
	/// </summary>
	static readonly int[,] SLOTS = { { 572, 632 }, { 788, 632 }, { 572, 336 }, { 788, 336 }, { 572, 40 }, { 788, 40 },
		{ 40, 632 }, { 256, 632 }, { 40, 336 }, { 256, 336 }, { 40, 40 }, { 256, 40 } };

	[Fact]
	public void Bestiary_FirstPagePaintsItsCardSlots_ClickOnOwnedCardShowsMobWithKills()
	{
		Bestiary(0);
		// Slot i of the page holds minion i; the slots past the last minion stay blank.
		Texture2D page = PageTexture("PageRightSide");
		// A slot is painted only when a minion fills it. Point (20, 20) lies outside every slot,
		// so it must keep the page colour.
		for (int i = 0; i < 12; i++)
		{
			Color px = page.GetPixel(SLOTS[i, 0] + 5, SLOTS[i, 1] + 5);
			if (i < minions.Count) Assert.NotEqual((Color)BestiaryScene.PAGE_COLOR, px);
			else Assert.Equal((Color)BestiaryScene.PAGE_COLOR, px);
		}
		Assert.Equal((Color)BestiaryScene.PAGE_COLOR, page.GetPixel(20, 20));

		// An unowned card does nothing; the owned one is shown on the pedestal with its statistics.
		Send("CardRight2", "OnMouseDown");
		EngineHost.Step(DT);
		// CardRight2 holds an unowned minion, so nothing is placed on the pedestal.
		Assert.Equal(0, Find<Transform>("MobContainer").childCount);
		Send("CardRight1", "OnMouseDown");
		EngineHost.Step(DT);
		Assert.Equal(1, Find<Transform>("MobContainer").childCount);
		Assert.Equal(minions[0].name, Find<UILabel>("MobName").text);
		// The kill count of 7 comes from Bestiary(0).
		Assert.Contains("Mob Kills: 7", Find<UILabel>("MobDesc").text);
		Assert.Equal(1f, Find<UIPanel>("MobInfoPanel").alpha);
	}

	[Fact]
	public void Bestiary_EdgeClicksTurnPages_CardCollidersMapToTheOpenPages()
	{
		Bestiary(0);
		// A boss with kills gives the second page something to paint.
		MobInfo boss = TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager.mobData.First(m => m.isBoss);
		Player.bestiary.getBeast(boss.name, true).beastKills = 2;
		// The middle of the book is no edge.
		Mouse(0.5f);
		Send("TurnPagesRight", "OnMouseDown");
		EngineHost.RunFrames(10, DT);
		// No left page exists, so the click in the middle turned nothing.
		Assert.Null(GameObject.Find("PageLeftSide"));

		// The minions' page turns to the left and the bosses' page is added on the right.
		ClickEdge("Right");
		Assert.NotNull(GameObject.Find("PageLeftSide"));
		// Slot 0 of the newly added right page is painted, holding the owned boss.
		Assert.NotEqual((Color)BestiaryScene.PAGE_COLOR, PageTexture("PageRightSide").GetPixel(SLOTS[0, 0] + 5, SLOTS[0, 1] + 5));

		// Right cards are the right page's slots 0 to 5, left cards the left page's 6 to 11.
		Send("CardLeft1", "OnMouseDown");
		EngineHost.Step(DT);
		Assert.Equal(0, Find<Transform>("MobContainer").childCount);
		Send("CardRight1", "OnMouseDown");
		EngineHost.Step(DT);
		Assert.Equal(boss.name, Find<UILabel>("MobName").text);

		// The book holds its two pages only: turning the last one adds none.
		ClickEdge("Right");
		// A third right-edge click turns the bosses' page to the left and leaves no right page.
		Assert.Null(GameObject.Find("PageRightSide"));

		// Left-edge clicks turn the pages back.
		for (int i = 0; i < 2; i++) ClickEdge("Left");
		Assert.Null(GameObject.Find("PageLeftSide"));
		// The count includes inactive controllers: the book still has exactly two page controllers
		// after turning back and forth.
		Assert.Equal(2, Find<Transform>("Book").GetComponentsInChildren<TurnPageController>(true).Length);
	}

	[Fact]
	public void Bestiary_DeskGemsPlayTheMobsAnimations()
	{
		Bestiary(0);
		Send("CardRight1", "OnMouseDown");
		EngineHost.Step(DT);
		// The mob shown on the pedestal is the first child of MobContainer.
		Animation anim = Find<Transform>("MobContainer").GetChild(0).GetComponent<Animation>();
		Send("gem2", "OnMouseDown");
		// Gems act on OnMouseDown at once, without a step, and only one highlight is on at a time.
		Assert.True(anim.IsPlaying("Walk"));
		Assert.True(Gem("Walk"));
		Send("gem4", "OnMouseDown");
		Assert.True(anim.IsPlaying("Death"));
		Assert.False(Gem("Walk"));
		Assert.True(Gem("Death"));

		// gem7 goes back to the book; there the gems are ignored.
		Send("gem7", "OnMouseDown");
		// gem7 leaves the pedestal view and zooms back to the book.
		Assert.True(Find<BestiarySceneController>("_GameLogic").zoomedIn);
		Send("gem1", "OnMouseDown");
		// Death keeps playing and no highlight is on, so gem1 was ignored.
		Assert.True(anim.IsPlaying("Death"));
		Assert.False(Gem("Idle") || Gem("Death"));
	}

	// --- credits ---

	[Fact]
	public void Credits_ImageFliesInRests7_5sFadesAndHandsOnToTheNext()
	{
		Load(Strings.SCENE_CREDITS);
		CreditsImageSequence seq = Find<CreditsImageSequence>("CreditsUI");
		CreditsImageInfo first = seq.images[0];
		UITexture tex = Find<UITexture>("CreditsImage0");
		Assert.Same(first.image, tex.mainTexture);
		Assert.Equal(CreditsScene.IMAGE_TEXTS[0], Find<UILabel>("CreditsLabel0").text);
		// The image starts away from its resting place at the origin.
		Assert.NotEqual(Vector3.zero, tex.transform.localPosition);

		StepUntil(() => first.currentState == CreditsImageInfo.ImageState.AT_REST);
		Assert.Equal(Vector3.zero, tex.transform.localPosition);
		Assert.Equal(Vector3.zero, Find<Transform>("CreditsLabel0").localPosition);
		int rest = 0;
		// Counts frames spent at rest. With 0.1-second frames, 74 to 76 frames allows one frame of
		// slack around 7.5 seconds.
		while (first.currentState == CreditsImageInfo.ImageState.AT_REST) { EngineHost.Step(DT); rest++; }
		Assert.InRange(rest, 74, 76);

		// Half faded, the next image starts on the other texture; the first fades out completely.
		StepUntil(() => Find<UILabel>("CreditsLabel1").text == CreditsScene.IMAGE_TEXTS[1], 60);
		// The next label is set when the first image is about half faded, so its alpha is near
		// 0.5.
		Assert.InRange(tex.alpha, 0.45f, 0.51f);
		StepUntil(() => first.currentState == CreditsImageInfo.ImageState.COMPLETE, 60);
		Assert.True(tex.alpha <= 0f);
		Assert.Equal(CreditsImageInfo.ImageState.MOVING_ONSCREEN, seq.images[1].currentState);
		// After the last image the first comes again, on the other texture.
		StepUntil(() => Find<UILabel>("CreditsLabel1").text == CreditsScene.IMAGE_TEXTS[0]);
	}

	[Fact]
	public void Credits_EscapeLeavesForTheMainMenu_OtherKeysOnlyShowTheHint()
	{
		Load(Strings.SCENE_CREDITS);
		// From here on, loads are only recorded, so the main menu is never built and loads shows
		// what was asked for.
		EngineHost.SceneBuilder = s => loads.Add(s);
		EngineHost.SetKey(KeyCode.Space, true);
		EngineHost.Step(DT);
		EngineHost.SetKey(KeyCode.Space, false);
		// Space only shows the escape hint; loads still holds nothing but the credits scene.
		EngineHost.RunFrames(3, DT);
		Assert.True(Find<UILabel>("EscapeLabel").alpha > 0f);
		Assert.Equal(new[] { Strings.SCENE_CREDITS }, loads);

		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step(DT);
		EngineHost.SetKey(KeyCode.Escape, false);
		// The load is expected within thirty frames of the Escape press, not necessarily on it.
		EngineHost.RunFrames(30, DT);
		Assert.Equal(Strings.SCENE_MAIN, loads.Last());
	}

	[Fact]
	public void Credits_RegionsStackIntoAWallFacingTheCamera_CameraFliesInThenLoops()
	{
		Load(Strings.SCENE_CREDITS);
		FillRegion[] regions = Find<CreditsCitizenManager>("_CitizenManager").regionFillers;
		for (int r = 0; r < regions.Length; r++)
		{
			// Region r sits 1.2 units above the one before it, stacking the regions into a wall;
			// compared to three decimal places.
			Assert.Equal(1.2f * r, regions[r].transform.localPosition.y, 3);
			Assert.InRange(regions[r].regionPopulation.Count, 2, 4);
			// Every position faces the same point, and each region's first citizen looks along
			// positive z.
			Assert.All(regions[r].regionPositions, p => Assert.Equal(new Vector3(0f, 0f, 10.62184f), p.initFacingPosition));
			Assert.True(regions[r].regionPopulation[0].transform.forward.z > 0.9f);
		}
		// The credits manager registers itself as CitizenManager.instance, which Load cleared
		// before the build.
		Assert.Same(CitizenManager.instance, Find<CreditsCitizenManager>("_CitizenManager"));

		FollowPath mover = Find<FollowPath>("Main Camera");
		CreditsFlyCameraSetup fly = Find<CreditsFlyCameraSetup>("_FlyCamera");
		// The camera starts on the fly-in path and switches to the loop path once the fly-in ends.
		Assert.Same(fly.intoPath.paths[0], mover.path);
		StepUntil(() => mover.path == fly.loopPath.paths[0]);
		// On the frame the path switches, the camera stands exactly on this point.
		Assert.Equal(new Vector3(0f, 1.8f, 10.62f), mover.transform.position);
		// These checks use exact comparisons: the camera must land on each loop point in turn, on
		// some frame, and come back to the start.
		StepUntil(() => mover.transform.position == new Vector3(-1f, 2.4f, 10.62f));
		StepUntil(() => mover.transform.position == new Vector3(0f, 1.8f, 10.62f));
		StepUntil(() => mover.transform.position == new Vector3(1f, 1.8f, 10.62f));
		Assert.Same(fly.loopPath.paths[0], mover.path);
	}

	// --- conquest map ---

	[Fact]
	public void Conquest_HoveringATowerShowsItsLevel_AClickFightsIt_BattleBarSlotsCannotBeDragged()
	{
		Load(Strings.SCENE_CONQUEST);
		UIPanel panel = Find<UIPanel>("TowerInfoPopup");
		// The tower popup starts hidden.
		Assert.Equal(0f, panel.alpha);

		Send("Tower_3", "OnMouseEnter");
		LevelInfo level = GameDataManager.Instance().getLevelInfo(3);
		List<string> rewards = Player.getBattleRewardsInfo(level, null);
		Assert.NotEmpty(rewards);
		Assert.Equal(level.name, Find<UILabel>("Header").text);
		// Hovering sets the header and text immediately. The text lists the level-3 rewards one
		// per line, between a fixed heading and a fixed tail.
		Assert.Equal("Level 3\nRewards:\n" + string.Join("\n", rewards) + "\nClick for Report!", Find<UILabel>("LevelInfo").text);
		// The panel fades in within four frames and fades out within the same time.
		EngineHost.RunFrames(4, DT);
		Assert.Equal(1f, panel.alpha);
		Send("Tower_3", "OnMouseExit");
		EngineHost.RunFrames(4, DT);
		Assert.Equal(0f, panel.alpha);

		SpellTroopGearButtonController[] slots = Find<BattleBarController>("BattleBar").GetComponentsInChildren<SpellTroopGearButtonController>();
		// The map's battle bar has fourteen slots; none can be dragged or dropped onto.
		Assert.Equal(14, slots.Length);
		Assert.All(slots, s => Assert.False(s.GetComponent<DraggableObject>().enabled || s.GetComponent<DropTarget>().enabled));

		// Cleared so the wait below sees only the battle started by this click.
		BattleFieldLogic.instance = null;
		Send("Tower_3", "OnMouseDown");
		StepUntil(() => BattleFieldLogic.instance != null && BattleFieldLogic.instance.battleLevel != null);
		Assert.Equal(3, BattleFieldLogic.instance.battleLevel.level);
		Assert.False(BattleFieldLogic.instance.isInfinityTower);

		// The infinity tower starts an Infinity Tower run.
		Load(Strings.SCENE_CONQUEST);
		// The conquest map is loaded again, since the first click left it for a battle.
		BattleFieldLogic.instance = null;
		Send("InfinityTower", "OnMouseDown");
		StepUntil(() => BattleFieldLogic.instance != null && BattleFieldLogic.instance.battleLevel != null);
		Assert.True(BattleFieldLogic.instance.isInfinityTower);
	}
}
