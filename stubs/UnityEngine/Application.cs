// Stand-in for the Unity engine (UnityEngine): Application, AsyncOperation, RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	/// <summary>
	/// The running application: paths, level loading (scenes the host registered with Engine.RegisterScene) and quitting.
	/// </summary>
	public static class Application
	{
		static string s_persistentDataPath;
		static AsyncOperation s_loading;

		/// <summary>Where saved files live; setting it reloads PlayerPrefs from there. Default: a folder under the system temp folder.</summary>
		public static string persistentDataPath
		{
			get { return s_persistentDataPath ?? (s_persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn")); }
			set
			{
				s_persistentDataPath = value;
				PlayerPrefs.Load();
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return 0; } }

		/// <summary>True while a level load is pending.</summary>
		public static bool isLoadingLevel { get { return s_loading != null; } }

		/// <summary>Starts loading a level: progress reaches 0.9 over three frames, then the level replaces the scene once allowSceneActivation is true.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return LoadLevelAsync(Engine.SceneIndex(levelName));
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			s_loading = new AsyncOperation(index);
			return s_loading;
		}

		/// <summary>Loads the level at the start of the next frame.</summary>
		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.SceneIndex(name));
		}

		public static void LoadLevel(int index)
		{
			s_loading = new AsyncOperation(index);
			s_loading.progress = 0.9f;
		}

		/// <summary>Sends OnApplicationQuit to every enabled behaviour and raises Engine.QuitRequested.</summary>
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		internal static void StepLoading()
		{
			AsyncOperation op = s_loading;
			if (op == null)
				return;
			op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
			if (op.progress < 0.9f || !op.allowSceneActivation)
				return;
			s_loading = null;
			Engine.LoadScene(op.m_index);
			op.progress = 1f;
			op.isDone = true;
		}

		internal static void Reset()
		{
			s_loading = null;
			loadedLevel = 0;
			loadedLevelName = "";
		}
	}

	/// <summary>A level load in progress.</summary>
	public sealed class AsyncOperation : YieldInstruction
	{
		internal readonly int m_index;

		internal AsyncOperation(int index)
		{
			m_index = index;
			allowSceneActivation = true;
		}

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}
}
