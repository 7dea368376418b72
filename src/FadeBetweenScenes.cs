using UnityEngine;

/// <summary>
/// The scene change: fades out over fadeTime real seconds (a paused game still leaves), then loads the level.
/// </summary>
public class FadeBetweenScenes : MonoBehaviour
{
	public float fadeTime = 0.5f;
	private string level;
	private float started;

	public void FadeTo(string level)
	{
		this.level = level;
		started = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (level == null)
		{
			return;
		}
		if (Time.realtimeSinceStartup - started >= fadeTime)
		{
			string next = level;
			level = null;
			Application.LoadLevel(next);
		}
	}
}
