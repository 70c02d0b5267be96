// Stand-in for the Unity engine (UnityEngine): Application and AsyncOperation.
using System;
using System.IO;

namespace UnityEngine
{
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
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>True while a level load is pending.</summary>
		public static bool isLoadingLevel { get { return s_loading != null; } }

		/// <summary>
		/// Starts loading a level: progress reaches 0.9 over three frames, then, once allowSceneActivation is
		/// true, the level replaces the scene at the start of a frame (see Engine.RegisterScene).
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			s_loading = new AsyncOperation(Engine.SceneIndex(levelName));
			return s_loading;
		}

		/// <summary>Sends OnApplicationQuit to every enabled behaviour and sets Engine.QuitRequested.</summary>
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit");
			Engine.QuitRequested = true;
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
		}

		internal static void Reset()
		{
			s_loading = null;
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

		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}
}
