// Stand-in for the Unity engine (UnityEngine): Input, KeyCode, Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Input fed by the host: keys released (SetKeyUp, seen during the next frame only) and the mouse position.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_pendingUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }

		/// <summary>Host: the key is released during the next frame.</summary>
		public static void SetKeyUp(KeyCode key)
		{
			s_pendingUp.Add(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_up.Contains(key);
		}

		internal static void BeginFrame()
		{
			s_up.Clear();
			s_up.UnionWith(s_pendingUp);
			s_pendingUp.Clear();
		}

		internal static void EndFrame()
		{
			s_up.Clear();
		}

		internal static void Reset()
		{
			s_up.Clear();
			s_pendingUp.Clear();
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>The screen, sized by the host (default 1080 x 1920, portrait).</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;

		internal static void Reset()
		{
			width = 1080;
			height = 1920;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
