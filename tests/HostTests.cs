using System.IO;
using Xunit;

public class HostTests
{
	[Fact]
	public void AScriptedSessionGoesFromTheMainSceneToABattleAndBack()
	{
		string saves = Path.Combine(Path.GetTempPath(), "host-session-" + System.Guid.NewGuid().ToString("N"));
		typeof(GlobalManager).GetField("instanced", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		TOEMonoBehavior.GLOBAL_MANAGER = null;
		StringWriter output = new StringWriter();
		Program.Run(new StringReader("dump\nload Nowhere\nload Battle 22\nframes 10\nclick Tiles/Tile_0_0\ndump Tiles/Tile_0_0\nload Main\nquit\nframes 5\n"), output, saves);
		string text = output.ToString();

		Assert.Contains("scene Main", text);
		Assert.Contains("UICamera/SystemMenuController/SystemMenu/ButtonPanel/Button_Play", text);
		Assert.Contains("unknown scene", text);
		Assert.Contains("loaded Battle", text);
		Assert.Matches("Tiles/Tile_0_0 : Match3TileScript .*spriteName=\"\\w+", text);
		Assert.Contains("loaded Main", text);
		Assert.DoesNotContain("> frames 5", text);
		Assert.True(File.Exists(Path.Combine(saves, "system.t2d")));
	}
}
