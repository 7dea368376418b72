public static class MainSceneOverture
{
	/// <summary>
	/// The main scene's opening music.
	/// </summary>
	public static void StartOverture()
	{
		SceneMusicManager.playMusic(SceneMusicManager.MUSIC_PATH + "Overture");
	}
}
