// Stand-in for the Unity engine (UnityEngine 4.x): plain state holders for components that animate or draw
// in Unity (Animation with its clips and states, Animator with parameters and a current state tag,
// ParticleSystem, GUIText, Font, Collision). Nothing is drawn; what scripts observe (isPlaying, parameters,
// state tags) is kept and advanced with the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }

	public sealed class AnimationClip : Object
	{
		float m_length;
		/// <summary>Host helper: a clip of the given length in seconds (Unity computes it from the curves).</summary>
		public AnimationClip(string name, float length) { this.name = name; m_length = length; }
		public float length { get { return m_length; } }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationState
	{
		internal bool m_playing;
		internal float m_time;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Plays named clips: a playing state advances by deltaTime each frame and stops at its clip's length,
	/// unless its clip's wrap mode is Loop. Clips are added with AddClip.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();
		/// <summary>The default clip (Play() plays it; played when the object starts if playAutomatically).</summary>
		public AnimationClip clip { get; set; }
		public bool playAutomatically = true;

		internal override Object CloneAsset()
		{
			Animation a = (Animation)base.CloneAsset();
			a.m_states = m_states.ConvertAll(s => s.Copy());
			return a;
		}

		/// <summary>Adds (or replaces) the state newName playing clip.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState { name = newName }; m_states.Add(s); }
			s.clip = clip;
			s.m_time = 0f;
		}
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_states) if (s.name == name) return s;
				return null;
			}
		}
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return m_states.Exists(s => s.m_playing); } }
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.m_playing;
		}
		/// <summary>Plays the default clip (its state is added under the clip's name if missing); false without one.</summary>
		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = null;
			foreach (AnimationState st in m_states) if (st.clip == clip) { s = st; break; }
			if (s == null) { AddClip(clip, clip.name); s = this[clip.name]; }
			return Play(s.name);
		}
		/// <summary>Stops the other states and plays this one from the start; false (and an error) for an unknown name.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in m_states) o.m_playing = false;
			s.m_time = 0f;
			s.m_playing = true;
			return true;
		}

		void Start()
		{
			if (playAutomatically && clip != null && !isPlaying) Play();
		}
		// Called by the engine each frame like a script's Update.
		void Update()
		{
			foreach (AnimationState s in m_states)
			{
				if (!s.m_playing) continue;
				s.m_time += Time.deltaTime;
				if (s.m_time >= (s.clip != null ? s.clip.length : 0f) && (s.clip == null || s.clip.wrapMode != WrapMode.Loop))
				{
					s.m_time = 0f;
					s.m_playing = false;
				}
			}
		}
	}

	/// <summary>Returned by Animator.GetCurrentAnimatorStateInfo: the current state's tag.</summary>
	public struct AnimatorStateInfo
	{
		readonly string m_tag;
		internal AnimatorStateInfo(string tag) { m_tag = tag; }
		public bool IsTag(string tag) { return m_tag != null && m_tag == tag; }
	}

	/// <summary>Holds the parameters scripts set and read. There is no state machine: the current state's tag and the
	/// transition flag are set by the host (SetCurrentStateTag, SetInTransition), standing in for the controller asset.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		string m_stateTag = "";
		bool m_inTransition;
		public float speed = 1f;

		internal override Object CloneAsset()
		{
			Animator a = (Animator)base.CloneAsset();
			a.m_parameters = new Dictionary<string, object>(m_parameters);
			return a;
		}

		/// <summary>Host helper: the tag of the state the controller is in now (layer 0).</summary>
		public void SetCurrentStateTag(string tag) { m_stateTag = tag; }
		/// <summary>Host helper: whether the controller is between states now.</summary>
		public void SetInTransition(bool inTransition) { m_inTransition = inTransition; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_stateTag); }
		public bool IsInTransition(int layerIndex) { return m_inTransition; }

		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public void SetInteger(string name, int value) { m_parameters[name] = value; }
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		/// <summary>The parameter's value; false/0 when it was never set.</summary>
		public bool GetBool(string name) { object v; return m_parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public int GetInteger(string name) { object v; return m_parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public float GetFloat(string name) { object v; return m_parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
	}

	/// <summary>Plays (playOnAwake: when the object first becomes active) until Stop, which ends playing at once (no
	/// particles linger).</summary>
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public bool playOnAwake = true;
		bool m_playing;

		public bool isPlaying { get { return m_playing; } }
		public bool isStopped { get { return !m_playing; } }
		public void Play() { Play(true); }
		/// <summary>Plays from the start (also the particle systems of the children when withChildren).</summary>
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren)) ps.m_playing = true;
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren)) ps.m_playing = false;
		}
		ParticleSystem[] Targets(bool withChildren)
		{
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		void Awake() { if (playOnAwake) m_playing = true; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
		public int fontSize { get; set; }
		public Font font { get; set; }
	}

	public class Font : Object { }

	/// <summary>Collision details passed to OnCollisionEnter (the stand-in has no physics; nothing reads the details).</summary>
	public class Collision { }
}

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_length;
		/// <summary>Host helper: a clip of the given length in seconds (Unity reads it from the sound file).</summary>
		public AudioClip(string name, float length) { this.name = name; m_length = length; }
		public float length { get { return m_length; } }
	}

	/// <summary>Nothing is heard: a source plays its clip for the clip's length (for ever when loop), then stops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float m_time;
		bool m_playing;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { if (clip != null) { m_playing = true; m_time = 0f; } }
		public void Stop() { m_playing = false; m_time = 0f; }

		// Plays on awake, as Unity's default playOnAwake.
		void Awake() { Play(); }
		// Called by the engine each frame like a script's Update.
		void Update()
		{
			if (!m_playing) return;
			if (clip == null) { Stop(); return; }
			m_time += Time.deltaTime;
			if (m_time >= clip.length)
			{
				if (loop) m_time = 0f;
				else { m_playing = false; m_time = 0f; }
			}
		}
	}

	/// <summary>Plain answers about the machine the stand-in runs on.</summary>
	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		/// <summary>MB of memory the runtime sees.</summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "PC"; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "None"; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [stand-in]"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
	}
}
