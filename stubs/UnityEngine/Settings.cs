// Stand-in for the Unity engine (UnityEngine): QualitySettings and Handheld.
namespace UnityEngine
{
	/// <summary>The quality levels of a default project; the level starts at "Simple" (2) and can be set.</summary>
	public static class QualitySettings
	{
		static int s_level = 2;

		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

		public static int GetQualityLevel()
		{
			return s_level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			s_level = Mathf.Clamp(index, 0, names.Length - 1);
		}
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}

	/// <summary>Device features of a phone: the activity indicator (its style and whether it shows) and vibration.</summary>
	public static class Handheld
	{
		static AndroidActivityIndicatorStyle s_style = AndroidActivityIndicatorStyle.DontShow;

		public static bool activityIndicatorShown { get; private set; }

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
			s_style = style;
		}

		public static int GetActivityIndicatorStyle()
		{
			return (int)s_style;
		}

		public static void StartActivityIndicator()
		{
			activityIndicatorShown = s_style != AndroidActivityIndicatorStyle.DontShow;
		}

		public static void StopActivityIndicator()
		{
			activityIndicatorShown = false;
		}

		public static void Vibrate()
		{
			Debug.Log("Handheld.Vibrate");
		}
	}
}
