using UnityEngine;

/// <summary>
/// The scene change: fades out over fadeTime real seconds (a paused game still leaves), then loads the level.
/// </summary>
public class FadeBetweenScenes : MonoBehaviour
{
	public float fadeTime = 0.5f;
	private string level;
	private float elapsed;

	public void FadeTo(string level)
	{
		this.level = level;
		elapsed = 0f;
	}

	void Update()
	{
		if (level == null)
		{
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= fadeTime)
		{
			string next = level;
			level = null;
			Application.LoadLevel(next);
		}
	}
}
