using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sound channel ("sound", "voice", "music"...), made on first use and kept across scenes.
/// A channel plays one clip at a time: a new clip replaces the one playing.
/// </summary>
public class AudioSceneController : MonoBehaviour
{
	private static Dictionary<string, AudioSceneController> controllers = new Dictionary<string, AudioSceneController>();

	public string channel;
	public float volume = 1f;

	// The clip on this channel, null when silent. A clip of unknown length plays until stopped or replaced.
	public string clip { get; private set; }
	public Object clipAsset { get; private set; }
	public float clipVolume { get; private set; }
	public float pan { get; private set; }
	private float startIn;
	private float timeLeft = -1f;

	public bool isPlaying
	{
		get { return clip != null && startIn <= 0f; }
	}

	public static AudioSceneController getController(string name)
	{
		AudioSceneController ctrl;
		if (!controllers.TryGetValue(name, out ctrl) || ctrl == null)
		{
			GameObject go = new GameObject("AudioSceneController_" + name);
			DontDestroyOnLoad(go);
			ctrl = go.AddComponent<AudioSceneController>();
			ctrl.channel = name;
			ctrl.UpdateVolume();
			controllers[name] = ctrl;
		}
		return ctrl;
	}

	public void playClip(string clip)
	{
		playClip(clip, -1f, 0f, 0f);
	}

	/// <summary>
	/// A volume below zero plays at the channel's volume; delay is in seconds; pan runs from -1 (left) to 1 (right).
	/// </summary>
	public void playClip(string clip, float volume, float delay, float pan)
	{
		this.clip = clip;
		// A clip missing from Resources plays as a blank placeholder.
		clipAsset = Resources.Load(clip);
		clipVolume = (volume < 0f) ? this.volume : volume;
		this.pan = pan;
		startIn = delay;
		timeLeft = -1f;
	}

	public void playClipExactLength(string clip, float length)
	{
		playClip(clip);
		timeLeft = length;
	}

	public void stopClip(string clip)
	{
		if (this.clip == clip)
		{
			this.clip = null;
			clipAsset = null;
		}
	}

	/// <summary>
	/// Takes the channel's volume from the settings: the voice channel is silent while citizen voices are off.
	/// </summary>
	public void UpdateVolume()
	{
		GlobalManager gm = TOEMonoBehavior.GLOBAL_MANAGER;
		if (gm == null || gm.globalData == null)
		{
			return;
		}
		volume = (channel == "voice" && !gm.globalData.ctznVoiceOn) ? 0f : 1f;
	}

	void Update()
	{
		if (clip == null)
		{
			return;
		}
		if (startIn > 0f)
		{
			startIn -= Time.deltaTime;
			return;
		}
		if (timeLeft >= 0f)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f)
			{
				stopClip(clip);
			}
		}
	}
}
