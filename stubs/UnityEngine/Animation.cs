// Stand-in for the Unity engine: Animator as a store of parameters, ParticleSystem state and
// AudioSource recording what plays; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public class Avatar : Object
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public Avatar avatar { get; set; }

		public void SetBool(string name, bool value)
		{
			parameters[name] = value ? 1f : 0f;
		}

		public bool GetBool(string name)
		{
			return GetFloat(name) != 0f;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			return parameters.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetTrigger(string name)
		{
			SetBool(name, true);
		}

		/// <summary>
		/// No layers or states exist here.
		/// </summary>
		public int GetLayerIndex(string layerName)
		{
			return -1;
		}

		public bool HasState(int layerIndex, int stateID)
		{
			return false;
		}

		public static int StringToHash(string name)
		{
			int hash = unchecked((int)2166136261);
			foreach (char c in name)
			{
				hash = unchecked((hash ^ c) * 16777619);
			}
			return hash;
		}
	}

	/// <summary>
	/// Plays on awake; a looping system plays until stopped, else for its duration, and its particles
	/// stay alive for startLifetime after it ends unless cleared.
	/// </summary>
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5f;
		public float startLifetime = 5f;
		public float emissionRate = 10f;
		bool playing;
		float playStart;
		float particlesEnd;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time < playStart + duration); }
		}

		public bool isStopped
		{
			get { return !IsAlive(); }
		}

		internal override void OnAwake()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		public void Play()
		{
			if (!isPlaying)
			{
				playing = true;
				playStart = Time.time;
			}
		}

		public void Stop()
		{
			if (isPlaying)
			{
				particlesEnd = Time.time + startLifetime;
			}
			playing = false;
		}

		public void Clear()
		{
			particlesEnd = Time.time;
		}

		public bool IsAlive()
		{
			return isPlaying || Time.time < particlesEnd || (playing && Time.time < playStart + duration + startLifetime);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip;
		public bool loop;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip != null)
			{
				played.Add(clip);
				isPlaying = true;
			}
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null)
			{
				played.Add(oneShot);
			}
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
