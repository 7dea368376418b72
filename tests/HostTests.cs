/*
 * Runs the game host as a scripted session and checks the text it writes. Program.Run reads
 * command lines such as load, frames, click, press, hover, key, dump and quit from a reader, runs
 * them against a save folder, and echoes each command with a "> " prefix plus its results. Session
 * runs one start on a freshly reset host and returns the output. Running Session twice on one
 * folder checks that settings and saves carry over to the next start. Typed lets a test run its
 * own code between commands, for set-up that has no command of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class HostTests
{
	[Fact]
	public void AScriptedSessionGoesFromTheMainSceneToABattleAndBack()
	{
		string saves = Path.Combine(Path.GetTempPath(), "host-session-" + System.Guid.NewGuid().ToString("N"));
		DataTests.NewWorld(saves);
		StringWriter output = new StringWriter();
		// A fixed random seed keeps the battle's tiles and drops the same on every run, so the
		// dump checks stay stable.
		UnityEngine.Random.seed = 7;
		// "load Nowhere" must report an unknown scene and let the run go on. The "frames 9" after
		// "quit" must never be echoed, which shows reading stops at quit.
		Program.Run(new StringReader(string.Join("\n", "dump", "load Nowhere", "load Battle 22", "frames 30",
			"click UICamera/SystemMenuController/TutorialPopup(Clone)/CloseButton", "click Tiles/Tile_5_1", "click Tiles/Tile_6_1",
			"frames 5", "dump Missile(Clone)", "dump Tiles/Tile_0_0", "dump BattleBar/GearButtons/GearButton(Clone)#2", "key Escape",
			"click UICamera/SystemMenuController/SystemMenu/ButtonPanel/Button_Main Menu", "frames 30", "dump",
			"load HomeCity", "mouse 5 5", "frames 2", "load Credits", "frames 2", "quit", "frames 9")), output, saves);
		string text = output.ToString();

		Assert.Contains("scene Main", text);
		Assert.Contains("UICamera/SystemMenuController/SystemMenu/ButtonPanel/Button_Play", text);
		Assert.Contains("unknown scene", text);
		Assert.Contains("loaded Battle", text);
		Assert.Matches("Tiles/Tile_0_0 : Match3TileScript .*spriteName=\"\\w+", text);
		Assert.Contains("Missile(Clone) : MissileController", text);
		Assert.Contains("GearButton(Clone)#2/Sprite : UISprite", text);
		// The Main Menu button in the battle's system menu must lead back to the Main scene.
		Assert.Matches("Button_Main Menu[\\s\\S]*scene Main", text);
		Assert.DoesNotContain("Error:", text);
		Assert.DoesNotContain("> frames 9", text);
		Assert.True(File.Exists(Path.Combine(saves, "system.t2d")));
	}

	/// <summary>
	/// In key combinations, P comes up before Alt, so the screenshot trigger still sees Alt held. A
	/// screenshot must land in a fresh folder, and Alt+Return must toggle full screen.
	/// </summary>
	[Fact]
	public void KeysComeUpLastFirstSoAltPShootsOnAFreshFolderAndAltReturnSwitchesFullScreen()
	{
		string saves = DataTests.NewWorld();
		string home = System.Environment.GetEnvironmentVariable("HOME");
		// Screenshots go under My Documents, taken from HOME when it has a Documents folder.
		System.Environment.SetEnvironmentVariable("HOME", saves);
		Directory.CreateDirectory(Path.Combine(saves, "Documents"));
		try
		{
			Program.Run(new StringReader("key LeftAlt+P\nkey LeftAlt+Return\nquit"), new StringWriter(), saves);
		}
		finally
		{
			// HOME is restored in finally so that a failing run doesn't leave later tests writing
			// under the temporary folder.
			System.Environment.SetEnvironmentVariable("HOME", home);
		}
		Assert.True(File.Exists(Path.Combine(saves, "Documents", ScreenshotHandler.COMPANY_NAME, ScreenshotHandler.FOLDER_NAME,
			"Screenshots", ScreenshotHandler.DEFAULT_FILENAME + "_0.png")));
		Assert.True(UnityEngine.Screen.fullScreen);
		// The next start keeps the switch.
		Session(saves);
		Assert.True(UnityEngine.Screen.fullScreen);
	}

	const string MENU = "UICamera/SystemMenuController/";

	/// <summary>The host started afresh on the save folder, run through the commands; its output.</summary>
	static string Session(string saves, params string[] commands)
	{
		DataTests.NewWorld(saves);
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(string.Join("\n", commands)), output, saves);
		return output.ToString();
	}

	/// <summary>
	/// With no saved city the Profile button is disabled, so clicking it opens no popup. Once Rome
	/// is saved, the same click opens it.
	/// </summary>
	[Fact]
	public void DisabledButtonsAndDisplayOnlyIconsTakeNoMouse_ACityNamedEnablesProfile_NamePlatesShowOnlyUnderTheMouse()
	{
		string saves = DataTests.NewWorld(), profile = "click " + MENU + "SystemMenu/ButtonPanel/Button_Profile";
		Assert.DoesNotContain("ProfilePopup(Clone)", Session(saves, profile, "dump", "quit"));
		DataTests.NewWorld(saves);
		DataTests.SaveCity(DataTests.StartGame(), "Rome");
		Assert.Contains(MENU + "ProfilePopup(Clone)", Session(saves, profile, "dump", "quit"));
		// A citizen's name plate goes when the mouse leaves it. The research popup's big item is display-only:
		// it loses its collider, so it takes no hover or press.
		string item = "_GameLogic/HUD/BuildingResearchPop(Clone)/ItemDetail/BigItem", citizen = "hover Market/Citizen(Clone) ";
		string city = Session(saves, "load HomeCity", "frames 30", "click " + MENU + "TutorialPopup(Clone)/CloseButton",
			citizen + "on", "frames 5", "dump NamePlate(Clone)", citizen + "off", "frames 5", "dump NamePlate(Clone)",
			"click _GameLogic/HUD/BuildBar/BuildBarButton(Clone)#8", "dump NamePlate(Clone)", "hover " + item + " on", "press " + item + " down", "quit");
		// The build bar is below the city: a click on it is not over a citizen.
		Assert.Matches("NamePlate\\(Clone\\) : UIPanel\\[alpha=\"1\"[\\s\\S]*NamePlate\\(Clone\\) : UIPanel\\[alpha=\"0\"[\\s\\S]*BuildBarButton[\\s\\S]*NamePlate\\(Clone\\) : UIPanel\\[alpha=\"0\"", city);
		// The research popup's big item must answer a hover or press with "takes no mouse" instead
		// of acting on it.
		Assert.Contains(item + " takes no mouse", city);
		Assert.DoesNotContain("Error:", city);
	}

	/// <summary>
	/// Choosing 1024x768 and pressing OK resizes the screen. In the next run the options popup
	/// shows that size as its selection.
	/// </summary>
	[Fact]
	public void AChosenSizeIsAppliedByOkAndKeptInTheNextRun()
	{
		string saves = DataTests.NewWorld(), options = "click " + MENU + "SystemMenu/ButtonPanel/Button_Options", pop = MENU + "OptionsPopup(Clone)/";
		Session(saves, options, "choose " + pop + "Resolution/PopupList 1024x768", "click " + pop + "OKButton", "quit");
		Assert.Equal(1024, UnityEngine.Screen.width);
		// A press and a release on the same button is a click.
		string press = "press " + MENU + "SystemMenu/ButtonPanel/Button_Options ";
		Assert.Contains("PopupList : UIPopupList[selection=\"1024x768\"]", Session(saves, press + "down", press + "up", "dump " + pop + "Resolution", "quit"));
	}

	/// <summary>Typed lines, with the test's own steps run between them (where a player waits for a mob's loot).</summary>
	class Typed : TextReader
	{
		readonly Queue<object> steps;
		public Typed(params object[] steps) { this.steps = new Queue<object>(steps); }
		/// <summary>
		/// Runs any actions queued ahead of the next line, then returns that line. When the queue
		/// is empty it returns null, which ends the host's input.
		/// </summary>
		public override string ReadLine()
		{
			while (steps.Count > 0 && steps.Peek() is Action) ((Action)steps.Dequeue())();
			return steps.Count > 0 ? (string)steps.Dequeue() : null;
		}
	}

	[Fact]
	public void APressedLootPlaysItsPickupSoundButNotWhilePaused()
	{
		string saves = DataTests.NewWorld();
		StringWriter output = new StringWriter();
		// Spawns a coin pile in the battle's lane and wires its click to the lane manager's
		// lootClicked, since the scripted battle has no mob to drop loot.
		Action drop = () => BattleTests.Loot(BattleFieldLogic.instance.LaneManager, LOOT_TYPE.COIN_PILE, new UnityEngine.Vector3(3, 1, 3))
			.lootClickedHandler = BattleFieldLogic.instance.LaneManager.lootClicked;
		Program.Run(new Typed("load Battle 3", "frames 30", "click " + MENU + "TutorialPopup(Clone)/CloseButton", drop, "key Escape",
			"press Loot(Clone) down", "press Loot(Clone) up", "dump AudioSceneController_sound", "dump Loot(Clone)", "key Escape",
			"frames 3", "press Loot(Clone) down", "dump AudioSceneController_sound", "dump Loot(Clone)", "quit"), output, saves);
		string text = output.ToString();

		// While paused, a press on the loot plays no sound and leaves the loot in place. After
		// unpausing, a press plays coin_collection and the loot is gone.
		Assert.Matches("isPlaying=\"False\"\\]\\s*> dump Loot\\(Clone\\)\\s*Loot\\(Clone\\) :[\\s\\S]*coin_collection[\\s\\S]*no object at Loot", text);
	}

	[Fact]
	public void AfterAGemClickAHeldRotateButtonTurnsTheBestiarysPedestalUntilLetGo_TheOtherTurnsItBack()
	{
		// The mouse moves from the lit gem to the rotate button and presses it there, as a player's does.
		List<float> turns = new List<float>();
		// Records a scroll-dropping, non-boss mob in the bestiary so the bestiary scene has a card
		// to select.
		Action own = () => TOEMonoBehavior.GLOBAL_MANAGER.playerData.bestiary.getBeast(
			TOEMonoBehavior.GLOBAL_MANAGER.gameDataManager.mobData.First(m => m != null && m.canDropScroll && !m.isBoss).name, true);
		// Maps the pedestal's Y angle into the range -180 to 180, so 350 degrees reads as -10 and
		// a left turn compares as a positive or negative number.
		Action turn = () => turns.Add((UnityEngine.GameObject.Find("MobPedestal").transform.localEulerAngles.y + 180f) % 360f - 180f);
		Program.Run(new Typed(own, "load Bestiary", "frames 90", "click Bestiary/ColliderItems/CardRight1", "click _GameLogic/gem2",
			"press _GameLogic/RotateLeft down", "frames 9", "press _GameLogic/RotateLeft up", turn, "frames 9", turn,
			"press _GameLogic/RotateRight down", "frames 9", "press _GameLogic/RotateRight up", turn, "quit"), new StringWriter(), DataTests.NewWorld());

		// Holding the left button for nine frames turns the pedestal more than 30 degrees. It must
		// not move during the nine frames after release, and nine frames of the right button bring
		// it back to about zero.
		Assert.True(turns[0] > 30f);
		Assert.Equal(turns[0], turns[1]);
		Assert.Equal(0f, turns[2], 1);
	}
}
