// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource (no sound output).
namespace UnityEngine
{
	/// <summary>A sound asset.</summary>
	public sealed class AudioClip : Object
	{
	}

	/// <summary>A sound player; there is no sound output, so playing a clip has no effect.</summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
