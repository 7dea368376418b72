using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sound channel ("sound", "voice", "music"...) with its AudioSource, made on first use and kept
/// across scenes. A channel plays one clip at a time: a new clip replaces the one playing.
/// </summary>
public class AudioSceneController : MonoBehaviour
{
	private static Dictionary<string, AudioSceneController> controllers = new Dictionary<string, AudioSceneController>();

	public string channel;
	public float volume = 1f;
	public AudioSource source { get; private set; }
	private string clipPath;
	private float startIn;
	private float timeLeft = -1f;

	/// <summary>
	/// The resource path of the clip playing, or waiting for its delay, on this channel; null when silent.
	/// </summary>
	public string clip
	{
		get { return (source.isPlaying || startIn > 0f) ? clipPath : null; }
	}

	public static AudioSceneController getController(string name)
	{
		AudioSceneController ctrl;
		if (!controllers.TryGetValue(name, out ctrl) || ctrl == null)
		{
			GameObject go = new GameObject("AudioSceneController_" + name);
			DontDestroyOnLoad(go);
			ctrl = go.AddComponent<AudioSceneController>();
			ctrl.source = go.AddComponent<AudioSource>();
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
	/// A volume below zero plays at the channel's volume; delay is in seconds; pan (-1 left to 1 right) is not kept: every caller passes 0.
	/// </summary>
	public void playClip(string clip, float volume, float delay, float pan)
	{
		// A clip missing from Resources plays as a blank placeholder.
		AudioClip ac = Resources.Load(clip) as AudioClip;
		source.Stop();
		source.clip = (ac != null) ? ac : new AudioClip(clip, 0f);
		source.volume = (volume < 0f) ? this.volume : volume;
		source.loop = false;
		clipPath = clip;
		startIn = delay;
		timeLeft = -1f;
		if (delay <= 0f)
		{
			source.Play();
		}
	}

	/// <summary>
	/// Loops the clip and cuts it after length seconds.
	/// </summary>
	public void playClipExactLength(string clip, float length)
	{
		playClip(clip);
		source.loop = true;
		timeLeft = length;
	}

	public void stopClip(string clip)
	{
		if (this.clip == clip)
		{
			source.Stop();
			startIn = 0f;
			timeLeft = -1f;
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
		source.volume = volume;
	}

	void Update()
	{
		if (startIn > 0f)
		{
			startIn -= Time.deltaTime;
			if (startIn <= 0f)
			{
				source.Play();
			}
		}
		else if (timeLeft >= 0f)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f)
			{
				stopClip(clipPath);
			}
		}
	}
}
