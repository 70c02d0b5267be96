// Stand-in for the Unity engine (UnityEngine): Input, KeyCode, Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input fed by the host: keys released (SetKeyUp, seen during the next frame only) and the mouse position.
	/// There is no device, so nothing else is ever pressed.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_pendingUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount { get { return 0; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }

		/// <summary>Host: the key is released during the next frame.</summary>
		public static void SetKeyUp(KeyCode key)
		{
			s_pendingUp.Add(key);
		}

		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }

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
		public static float dpi { get; set; } = 320f;
		public static int sleepTimeout { get; set; }

		internal static void Reset()
		{
			width = 1080;
			height = 1920;
			dpi = 320f;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
