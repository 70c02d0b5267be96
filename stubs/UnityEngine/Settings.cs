// Stand-in for the Unity engine (UnityEngine): QualitySettings and Handheld.
namespace UnityEngine
{
	/// <summary>The quality level of a default project (0 Fastest .. 5 Fantastic); it starts at 2 (Simple) and the host may set it.</summary>
	public static class QualitySettings
	{
		static int s_level = 2;

		public static int GetQualityLevel()
		{
			return s_level;
		}

		public static void SetQualityLevel(int index)
		{
			s_level = Mathf.Clamp(index, 0, 5);
		}
	}

	public enum AndroidActivityIndicatorStyle
	{
		Large = 0
	}

	/// <summary>Device features of a phone: there is no screen, so the activity indicator's style has no effect.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}
	}
}
