// Stand-in for the ClockStone Audio Toolkit (AudioController): the sound switch, kept in PlayerPrefs.
using UnityEngine;

/// <summary>
/// The audio engine. <see cref="Mute"/> is stored in PlayerPrefs under "Sound" (1 = sound on,
/// 0 = muted); a fresh install has no such key and plays sound.
/// </summary>
public class AudioController : MonoBehaviour
{
	private const string SoundKey = "Sound";

	public static bool Mute
	{
		get
		{
			return PlayerPrefs.GetInt(SoundKey, 1) == 0;
		}
		set
		{
			PlayerPrefs.SetInt(SoundKey, value ? 0 : 1);
		}
	}
}
