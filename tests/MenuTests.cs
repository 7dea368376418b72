/*
 * Drives the menus, options, tutorials, sound and scene changes frame by frame on the engine host.
 * Load clears static state left by earlier tests: the screenshot triggers, the modal and pause
 * flags, and the battle singleton. It then installs the scene builder and loads the scene, with no
 * frame run yet. Tests then step frames and feed input through EngineHost. Tap and Click press and
 * release over two frames each, and Click then sends OnClick itself, so handlers see the press
 * before the click. Buttons reads the current button panel's labels, and returns none while it is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 8: the system menu, options, tutorials, sound and scene changes, in scenes built as the host builds them.
public class MenuTests
{
	/// <summary>
	/// One frame of 0.02 seconds, used for every step except where a test needs longer frames.
	/// </summary>
	const float DT = 0.02f;
	/// <summary>
	/// Private static fields are reached by reflection so they can be cleared between tests.
	/// </summary>
	static readonly BindingFlags STATIC = BindingFlags.NonPublic | BindingFlags.Static;

	/// <summary>A fresh world and save folder (or the given one), then the scene, before its first frame.</summary>
	static void Load(string scene, string saves = null)
	{
		DataTests.NewWorld(saves);
		((System.Collections.IList)typeof(ScreenshotHandler).GetField("triggers", STATIC).GetValue(null)).Clear();
		TOEMonoBehavior.currentModal = null;
		TOEMonoBehavior.IS_MODAL_ON = false;
		TOEMonoBehavior.isGamePaused = false;
		BattleFieldLogic.instance = null;
		EngineHost.SceneBuilder = name => Scenes.Build(name);
		GlobalManagerSetup.RegisterPrefab();
		Application.LoadLevel(scene);
	}

	/// <summary>The battle, its tutorial already seen, after its first frame.</summary>
	static void LoadBattle(Action<PlayerInfo> prepare = null)
	{
		Load(Strings.SCENE_BATTLE);
		// Marking the tutorial seen before the first frame keeps its popup from opening, so input
		// reaches the system menu.
		Player.setTutorialViewed(Strings.SCENE_BATTLE);
		// prepare runs before the first frame, so the battle starts from the changed player data.
		if (prepare != null) prepare(Player);
		EngineHost.Step(DT);
	}

	static PlayerInfo Player { get { return TOEMonoBehavior.GLOBAL_MANAGER.playerData; } }
	static SystemMenuController Menu { get { return SystemMenuController.instance; } }

	static void Tap(KeyCode key)
	{
		// The key is held for one frame and released for the next, so code watching for both the
		// press and the release sees each one.
		EngineHost.SetKey(key, true);
		EngineHost.Step(DT);
		EngineHost.SetKey(key, false);
		EngineHost.Step(DT);
	}

	/// <summary>A left click on the object at path under the system menu's object, as NGUI sends it.</summary>
	static void Click(string path)
	{
		// The object is found before any frame runs; the extra frame after OnClick lets the
		// handler's effects take hold before the test checks them.
		GameObject go = Menu.transform.Find(path).gameObject;
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step(DT);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step(DT);
		go.SendMessage("OnClick");
		EngineHost.Step(DT);
	}

	static string[] Buttons()
	{
		Transform panel = Menu.transform.Find("SystemMenu/ButtonPanel");
		// A closed menu has no panel, which counts as no buttons.
		if (panel == null) return new string[0];
		return panel.GetComponentsInChildren<ButtonUI>().Select(b => b.val).ToArray();
	}

	[Fact]
	public void EscapeOpensTheBattleMenuAndPausesWithATwoFrameCooldown()
	{
		LoadBattle();
		Tap(KeyCode.Escape);
		Assert.Equal(new[] { "Resume", "Surrender", "Main Menu", "Options", "Profile", "Quit" }, Buttons());
		Assert.True(TOEMonoBehavior.isGamePaused);

		// Released within the two frames after the one that opened the menu: ignored.
		Tap(KeyCode.Escape);
		Assert.NotEmpty(Buttons());
		// A later Escape closes the menu; the extra frame lets the close finish before unpausing
		// is checked.
		Tap(KeyCode.Escape);
		EngineHost.Step(DT);
		Assert.Empty(Buttons());
		Assert.False(TOEMonoBehavior.isGamePaused);
	}

	[Fact]
	public void ABattleWithoutALevelDropsMainMenuForThatOpeningOnly()
	{
		LoadBattle();
		BattleFieldLogic bfl = GameObject.Find("_GameLogic").GetComponent<BattleFieldLogic>();
		BattleLevel level = bfl.battleLevel;
		// Without a level, Main Menu drops out of this opening only; once the level is restored,
		// the next opening lists it again.
		bfl.battleLevel = null;
		Tap(KeyCode.Escape);
		Assert.Equal(new[] { "Resume", "Surrender", "Options", "Profile", "Quit" }, Buttons());
		Click("SystemMenu/ButtonPanel/Button_Resume");
		Assert.Empty(Buttons());
		bfl.battleLevel = level;
		Menu.openSystemMenu();
		Assert.Contains("Main Menu", Buttons());
	}

	[Fact]
	public void QuitAsksFirstAndCancelClosesAndUnpauses()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Assert.Equal(new[] { "Play", "Options", "Profile", "Quit" }, Buttons());
		// The main scene's menu stands to the right, without the in-game menu's background.
		Assert.Equal(new Vector3(381f, -58f, -10f), Menu.transform.Find("SystemMenu/ButtonPanel").localPosition);
		Assert.False(Menu.transform.Find("SystemMenu/ButtonPanel/MenuBackground").gameObject.activeSelf);
		// Quit opens a confirmation popup, which pauses the game and adds a modal plane under the
		// main camera.
		Click("SystemMenu/ButtonPanel/Button_Quit");
		Transform popup = Menu.transform.Find("ConfirmationPopup(Clone)");
		Assert.Equal("Quit", popup.GetComponent<ConfirmationPopupController>().Title.text);
		Assert.True(TOEMonoBehavior.isGamePaused);
		Assert.NotNull(GameObject.Find("Main Camera/ModalPlane"));

		// Cancel needs two frames before the popup is gone and the pause and modal plane are
		// released; the menu itself stays open.
		popup.Find("CancelButton").gameObject.SendMessage("OnClick");
		EngineHost.Step(DT);
		EngineHost.Step(DT);
		Assert.Null(Menu.transform.Find("ConfirmationPopup(Clone)"));
		Assert.False(TOEMonoBehavior.isGamePaused);
		Assert.Null(GameObject.Find("Main Camera/ModalPlane"));
		Assert.NotEmpty(Buttons());
	}

	[Fact]
	public void PlayWithoutACityFadesIntoCityCreation()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Time.timeScale = 0f; // the speed cheat's pause: the fade still runs
		Click("SystemMenu/ButtonPanel/Button_Play");
		FadeBetweenScenes fade = (FadeBetweenScenes)UnityEngine.Object.FindObjectOfType(typeof(FadeBetweenScenes));
		// Stepping to two frames short of the fade's length still leaves the main scene loaded;
		// three more frames pass its end. For example, a 1-second fade gives 50 frames, so 48 and
		// then 3. The city-creation scene then loads and records the main scene as the previous
		// one.
		EngineHost.RunFrames((int)(fade.fadeTime / DT) - 2, DT);
		Assert.Equal(Strings.SCENE_MAIN, Application.loadedLevelName);
		EngineHost.RunFrames(3, DT);
		Assert.Equal(Strings.SCENE_CITY_CREATE, Application.loadedLevelName);
		Assert.Equal(Strings.SCENE_MAIN, TOEMonoBehavior.GLOBAL_MANAGER.previousScene);
	}

	[Fact]
	public void ProfileIsEnabledOnlyWithACityName()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Assert.False(Menu.transform.Find("SystemMenu/ButtonPanel/Button_Profile").GetComponent<UIImageButton>().isEnabled);
		// Setting the city name after Load but before the first frame enables Profile.
		Load(Strings.SCENE_MAIN);
		Player.cityName = "Rome";
		EngineHost.Step(DT);
		Assert.True(Menu.transform.Find("SystemMenu/ButtonPanel/Button_Profile").GetComponent<UIImageButton>().isEnabled);
	}

	[Fact]
	public void OptionsListTheDisplayableSizesAndOkSavesTheSettings()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Click("SystemMenu/ButtonPanel/Button_Options");
		Transform pop = Menu.transform.Find("OptionsPopup(Clone)");
		UIPopupList list = pop.GetComponentInChildren<UIPopupList>();
		// 4:3 and 16:9 sizes of at least 1024x768; the current 1280x720 is not one, so the last is chosen.
		Assert.Equal(new[] { "1024x768", "1280x960", "1600x900", "1920x1080" }, list.items);
		Assert.Equal("1920x1080", list.selection);

		Assert.Equal("Faster Good* Ultra", QualityMarks());
		// Clicking a quality box applies that level at once, with Faster as level 0.
		Click("OptionsPopup(Clone)/Quality/FasterCheckbox");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Click("OptionsPopup(Clone)/VoiceCheckbox");
		bool voice = pop.Find("VoiceCheckbox").GetComponent<UICheckbox>().isChecked;
		// The channel is taken before OK so its volume can be checked after the popup closes.
		AudioSceneController voiceChannel = AudioSceneController.getController("voice");
		Click("OptionsPopup(Clone)/OKButton");
		// Voice starts on, so the click turned it off: the voice channel is silent at once.
		Assert.False(voice);
		Assert.Equal(0f, voiceChannel.source.volume);
		// OK applies the chosen size and writes quality and voice to the system data read back
		// below.
		Assert.Equal(1920, Screen.width);
		GlobalData saved = TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager.loadSystemData();
		Assert.Equal("Faster", saved.quality);
		Assert.Equal(voice, saved.ctznVoiceOn);
		Assert.Null(TOEMonoBehavior.currentModal);
		// Opened again, the options mark the chosen level alone.
		Click("SystemMenu/ButtonPanel/Button_Options");
		Assert.Equal("Faster* Good Ultra", QualityMarks());
		Assert.False(Menu.transform.Find("OptionsPopup(Clone)/VoiceCheckbox").GetComponent<UICheckbox>().isChecked);

		// The next start puts the saved size and quality back.
		Load(Strings.SCENE_MAIN, EngineHost.PersistentDataPath);
		Assert.Equal(new[] { 1920, 0 }, new[] { Screen.width, QualitySettings.GetQualityLevel() });
		EngineHost.Step(DT);
		Click("SystemMenu/ButtonPanel/Button_Options");
		Assert.Equal("Faster* Good Ultra", QualityMarks());
		Assert.Equal(0f, AudioSceneController.getController("voice").source.volume);
	}

	/// <summary>The open options' quality levels, the marked one with a star.</summary>
	static string QualityMarks()
	{
		// For example, a checked GoodCheckbox reads as Good*.
		return string.Join(" ", Menu.transform.Find("OptionsPopup(Clone)/Quality").GetComponentsInChildren<UICheckbox>()
			.Select(c => c.name.Replace("Checkbox", c.isChecked ? "*" : "")));
	}

	[Fact]
	public void EscapeOnTheOptionsCancelsTheQualityChange()
	{
		LoadBattle();
		// The options open directly, without the system menu.
		Menu.openOptions();
		EngineHost.Step(DT);
		int before = QualitySettings.GetQualityLevel();
		// Ultra is applied at once as level 2; Escape puts back the level from before the popup
		// opened, closes it and unpauses.
		Click("OptionsPopup(Clone)/Quality/UltraCheckbox");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Tap(KeyCode.Escape);
		EngineHost.Step(DT);
		Assert.Equal(before, QualitySettings.GetQualityLevel());
		Assert.Null(Menu.transform.Find("OptionsPopup(Clone)"));
		Assert.False(TOEMonoBehavior.isGamePaused);

		// The main scene's menu closes the popup plainly on Escape; the change is undone all the same.
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Click("SystemMenu/ButtonPanel/Button_Options");
		Click("OptionsPopup(Clone)/Quality/UltraCheckbox");
		Tap(KeyCode.Escape);
		EngineHost.Step(DT);
		Assert.Null(Menu.transform.Find("OptionsPopup(Clone)"));
		Assert.Equal(before, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void AltDWritesTheScreenshotAndItsSystemLog()
	{
		Load(Strings.SCENE_MAIN);
		Player.cityName = "New Rome";
		string shot = null;
		// A capture is logged with the file path on its second line.
		Action<string> grab = line => { if (line.StartsWith("Screenshot Captured")) shot = line.Split('\n')[1]; };
		string home = Environment.GetEnvironmentVariable("HOME");
		// Screenshots go under My Documents, taken from HOME when it has a Documents folder.
		Environment.SetEnvironmentVariable("HOME", EngineHost.PersistentDataPath);
		Directory.CreateDirectory(Path.Combine(EngineHost.PersistentDataPath, "Documents"));
		EngineHost.Logged += grab;
		try
		{
			EngineHost.Step(DT);
			// Alt stays held while D is tapped.
			EngineHost.SetKey(KeyCode.LeftAlt, true);
			Tap(KeyCode.D);
		}
		finally
		{
			// HOME and the log handler are put back even if a step throws.
			EngineHost.Logged -= grab;
			Environment.SetEnvironmentVariable("HOME", home);
		}
		// The space in the city name becomes an underscore in both the folder and the file name,
		// and the first shot of the run is numbered 0.
		Assert.Equal(Path.Combine(EngineHost.PersistentDataPath, "Documents", ScreenshotHandler.COMPANY_NAME, ScreenshotHandler.FOLDER_NAME, "Screenshots", "New_Rome", "New_Rome-" + ScreenshotHandler.DEFAULT_FILENAME + "_0.png"), shot);
		Assert.True(File.Exists(shot));
		// A log file is written beside the image, with _Log.txt in place of .png.
		Assert.Contains("Operating System", File.ReadAllText(shot.Replace(".png", "_Log.txt")));
	}

	[Fact]
	public void AltEnterSwitchesFullScreen()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		// Return alone does nothing; with right Alt held, each tap flips full screen.
		Tap(KeyCode.Return);
		Assert.False(Screen.fullScreen);
		EngineHost.SetKey(KeyCode.RightAlt, true);
		Tap(KeyCode.Return);
		Assert.True(Screen.fullScreen);
		Tap(KeyCode.Return);
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void TheMainSceneOpensWithTheOvertureAndOtherScenesWithTheirMusic()
	{
		Load(Strings.SCENE_MAIN);
		EngineHost.Step(DT);
		Assert.Equal("Sounds/Music/Overture", AudioSceneController.getController("music").clip);
		// The music loops.
		EngineHost.RunFrames(3, DT);
		Assert.Equal("Sounds/Music/Overture", AudioSceneController.getController("music").clip);
		LoadBattle();
		// Other scenes play music named after the scene.
		Assert.Equal("Sounds/Music/" + Strings.SCENE_BATTLE, AudioSceneController.getController("music").clip);
	}

	[Fact]
	public void LoadingTheCityCountsItsLockedCultureTowardsAchievements()
	{
		Load(Strings.SCENE_MAIN);
		// The culture is set before the city loads, and loading alone, with no frame run, awards
		// the achievement.
		Player.policies.lockedCulture = Strings.CITY_CULTURE_MARTIAL;
		Application.LoadLevel(Strings.SCENE_CITY);
		Assert.True(Player.achievements.hasAchievement("Iron Will"));
	}

	[Fact]
	public void ASceneTutorialShowsOnceAndIsSavedAsSeen()
	{
		Load(Strings.SCENE_BATTLE);
		Player.cityName = "Rome";
		// With a city name set, two frames bring up the battle tutorial as the current modal.
		EngineHost.RunFrames(2, DT);
		Transform pop = Menu.transform.Find("TutorialPopup(Clone)");
		TutorialPopupController tpc = pop.GetComponent<TutorialPopupController>();
		Assert.Equal("Defend the Tower", tpc.TutorialTitle.text);
		Assert.Same(tpc, TOEMonoBehavior.currentModal);

		// Closing it and the pause: BattleTests.Tutorial_PausesTheBattle_UntilClosed.
		Load(Strings.SCENE_BATTLE, EngineHost.PersistentDataPath);
		EngineHost.RunFrames(2, DT);
		Assert.Null(Menu.transform.Find("TutorialPopup(Clone)"));
	}

	[Fact]
	public void TheTutorialsNextAndBackStopAtTheEnds()
	{
		Load(Strings.SCENE_BATTLE);
		// The panel gets three sections, added before any frame runs.
		MainScene.AddTutorialPanel(Strings.SCENE_BATTLE, 3);
		EngineHost.RunFrames(2, DT);
		TutorialController tc = Menu.GetComponentInChildren<TutorialController>();
		Func<string> shown = () => string.Join(",", tc.ContentSections.Where(g => g.activeSelf).Select(g => g.name));
		Assert.Equal("Content1", shown());
		Assert.False(tc.BackButton.isEnabled);
		// Three Next clicks over three sections go to the last one and stop there, with Next
		// disabled; Back likewise stops at the first.
		for (int i = 0; i < 3; i++) tc.NextButton.gameObject.SendMessage("OnClick");
		Assert.Equal("Content3", shown());
		Assert.False(tc.NextButton.isEnabled);
		Assert.True(tc.BackButton.isEnabled);
		for (int i = 0; i < 3; i++) tc.BackButton.gameObject.SendMessage("OnClick");
		Assert.Equal("Content1", shown());
		Assert.False(tc.BackButton.isEnabled);
		Assert.True(tc.NextButton.isEnabled);
	}

	[Fact]
	public void TheMainSceneRecoversCitySavesMissingFromTheIndex()
	{
		Load(Strings.SCENE_MAIN);
		Player.cityName = "Rome";
		EngineHost.Step(DT);
		GlobalManager gm = TOEMonoBehavior.GLOBAL_MANAGER;
		// The city is saved and the index then emptied and saved, leaving a city file the index
		// does not list.
		gm.savePlayerData();
		gm.globalData.playerDataFiles.Clear();
		gm.save();

		// The next start from the same folder finds pf_rome and adds it back under its city name,
		// both in memory and in the saved system data.
		Load(Strings.SCENE_MAIN, EngineHost.PersistentDataPath);
		EngineHost.Step(DT);
		gm = TOEMonoBehavior.GLOBAL_MANAGER;
		Assert.Equal("Rome", gm.globalData.playerDataFiles["pf_rome"]);
		Assert.True(gm.gameDataManager.loadSystemData().playerDataFiles.ContainsKey("pf_rome"));
	}

	[Fact]
	public void AClipOfExactLengthStopsAfterIt()
	{
		Load(Strings.SCENE_MAIN);
		AudioSceneController voice = AudioSceneController.getController("voice");
		// A 3-second clip with 0.1-second frames: after 29 frames (2.9 s) it is still playing, and
		// two more frames pass 3 s and clear it.
		voice.playClipExactLength("Sounds/voice_over/male_murmur", 3f);
		EngineHost.RunFrames(29, 0.1f);
		Assert.Equal("Sounds/voice_over/male_murmur", voice.clip);
		EngineHost.RunFrames(2, 0.1f);
		Assert.Null(voice.clip);
	}

	[Fact]
	public void HoveringABattleBarItemShowsItsNameAndTooltip()
	{
		// Catapult is equipped in gear slot 0 before the first frame, so a battle bar button holds
		// it.
		LoadBattle(p => p.inventory.equipInSlot(Array.Find(p.gameDataManager.gearData, g => g.name == "Catapult"), 0, SLOT_TYPE.GEAR));
		SpellTroopGearButtonController item = UnityEngine.Object.FindObjectsOfType(typeof(SpellTroopGearButtonController))
			.Cast<SpellTroopGearButtonController>().First(b => b.equippedItem != null);
		UITooltip_Title tip = Menu.transform.parent.GetComponentInChildren<UITooltip_Title>();
		item.gameObject.SendMessage("OnTooltip", true);
		Assert.Equal(item.equippedItem.name, tip.title.text);
		// The tooltip text starts with a newline and then the item's tooltip text.
		Assert.StartsWith("\n" + item.equippedItem.battleBarToolTip.Split(' ')[0], tip.text.text);
		Assert.Equal(1f, tip.text.alpha);
		// Hiding clears the title and sets the text alpha to 0.
		item.gameObject.SendMessage("OnTooltip", false);
		Assert.Equal("", tip.title.text);
		Assert.Equal(0f, tip.text.alpha);
	}

	[Fact]
	public void CreateWithANameFoundsTheCheatCityAndGoesHomeButABlankNameStays()
	{
		Load(Strings.SCENE_CITY_CREATE);
		EngineHost.Step(DT);
		UIInput name = GameObject.Find("CityCreate/NameInput").GetComponent<UIInput>();
		GameObject create = GameObject.Find("CityCreate/CreateButton");
		// A name of spaces only is rejected: after 30 frames the scene and the city name are
		// unchanged.
		name.text = "  ";
		create.SendMessage("OnClick");
		EngineHost.RunFrames(30, DT);
		Assert.Equal(Strings.SCENE_CITY_CREATE, Application.loadedLevelName);
		Assert.Null(Player.cityName);

		name.text = "New Rome";
		// With a real name, clicking twice still leads to the city scene.
		create.SendMessage("OnClick");
		create.SendMessage("OnClick");
		EngineHost.RunFrames(30, DT);
		Assert.Equal(Strings.SCENE_CITY, Application.loadedLevelName);
		Assert.Equal("New Rome", GameObject.Find("_GameLogic/HUD/CityName").GetComponent<UILabel>().text);
		// The cheat's starting gear is equipped and counted, and the farm starts at level 2.
		Assert.Equal("Catapult", Player.inventory.getEquippedItem(0, SLOT_TYPE.GEAR).name);
		Assert.Equal(StartCityCheat.instance.StartingGear[0].Count, Player.getGearCount("Catapult"));
		Assert.Equal(2, Player.getBuilding(BuildingTypes.FARM).buildingLevel);
		// The save is pf_ plus the name in lower case without spaces, written as a .t2d file and
		// recorded as the last played city.
		Assert.Equal("pf_newrome", TOEMonoBehavior.GLOBAL_MANAGER.globalData.lastPlayedCity);
		Assert.True(File.Exists(Path.Combine(EngineHost.PersistentDataPath, "pf_newrome.t2d")));
	}
}
