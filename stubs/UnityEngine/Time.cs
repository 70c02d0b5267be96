// Stand-in for the Unity engine (UnityEngine): Time.

namespace UnityEngine
{
	/// <summary>The frame clock, advanced by Engine.Tick.</summary>
	public static class Time
	{
		static float s_timeScale = 1f;

		/// <summary>Seconds of the current frame on the game clock (host delta times timeScale).</summary>
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>Game (scaled) time at the start of this frame.</summary>
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float delta)
		{
			frameCount++;
			unscaledDeltaTime = delta;
			deltaTime = delta * s_timeScale;
			unscaledTime += delta;
			time += deltaTime;
		}

		internal static void Reset()
		{
			s_timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
		}
	}
}
