using System.IO;
using Xunit;

public class HostTests
{
	[Fact]
	public void AScriptedSessionGoesFromTheMainSceneToABattleAndBack()
	{
		string saves = Path.Combine(Path.GetTempPath(), "host-session-" + System.Guid.NewGuid().ToString("N"));
		DataTests.NewWorld(saves);
		StringWriter output = new StringWriter();
		UnityEngine.Random.seed = 7;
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
		Assert.Matches("Button_Main Menu[\\s\\S]*scene Main", text);
		Assert.DoesNotContain("Error:", text);
		Assert.DoesNotContain("> frames 9", text);
		Assert.True(File.Exists(Path.Combine(saves, "system.t2d")));
	}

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
			Program.Run(new StringReader("key LeftAlt+P\nkey LeftAlt+Return"), new StringWriter(), saves);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("HOME", home);
		}
		Assert.True(File.Exists(Path.Combine(saves, "Documents", ScreenshotHandler.COMPANY_NAME, ScreenshotHandler.FOLDER_NAME,
			"Screenshots", ScreenshotHandler.DEFAULT_FILENAME + "_0.png")));
		Assert.True(UnityEngine.Screen.fullScreen);
	}
}
