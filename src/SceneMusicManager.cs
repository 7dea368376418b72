using UnityEngine;

public static class SceneMusicManager
{
	public static string MUSIC_PATH = "Sounds/Music/";

	/// <summary>
	/// Plays the loaded scene's music on the music channel; music already playing for it goes on.
	/// </summary>
	public static void StartPlaying()
	{
		playMusic(MUSIC_PATH + Application.loadedLevelName);
	}

	public static void playMusic(string clip)
	{
		AudioSceneController music = AudioSceneController.getController("music");
		if (music.clip != clip)
		{
			music.playClip(clip);
			music.source.loop = true;
		}
	}
}
