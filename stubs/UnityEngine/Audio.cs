// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource (no sound output).
namespace UnityEngine
{
	/// <summary>A sound asset: only its length matters here.</summary>
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	/// <summary>Plays clips silently: isPlaying is true from Play until Stop or the clip's length has passed (real time, pitch applied).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		bool m_playing;
		float m_start;

		public bool isPlaying
		{
			get
			{
				if (!m_playing || clip == null)
					return false;
				return loop || (Time.unscaledTime - m_start) * Mathf.Abs(pitch) < clip.length;
			}
		}

		public float time
		{
			get { return m_playing && clip != null && clip.length > 0f ? Mathf.Repeat((Time.unscaledTime - m_start) * Mathf.Abs(pitch), clip.length) : 0f; }
		}

		public void Play()
		{
			m_playing = true;
			m_start = Time.unscaledTime;
		}

		public void Stop()
		{
			m_playing = false;
		}

		public void Pause()
		{
			m_playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
