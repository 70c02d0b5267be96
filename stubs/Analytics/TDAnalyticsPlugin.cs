// Stand-in for the TalkingData analytics plug-in (TDAnalyticsPlugin): sessions are printed; holds the game's analytics constants.
using UnityEngine;

/// <summary>
/// Session tracking, written to the log instead of being sent. Also holds the game's own
/// analytics constants.
/// </summary>
public static class TDAnalyticsPlugin
{
	/// <summary>
	/// The xDataPrefs section holding the analytics profile (the first-start day "FirstStartupDay",
	/// pay tier, chapter level).
	/// </summary>
	public static string TDProfile = "TDProfile";

	/// <summary>
	/// Names of the pay tiers (total spent, in dollars), indexed by the stored pay-tier index.
	/// </summary>
	public static string[] PaymentRange = new string[] { "0", "1-5", "6-20", "21-50", "51-100", "101+" };

	private static bool inSession;

	static TDAnalyticsPlugin()
	{
		Engine.Resetting += delegate
		{
			inSession = false;
		};
	}

	/// <summary>
	/// Starts a session unless one is running.
	/// </summary>
	public static void StartSession()
	{
		if (inSession)
			return;
		inSession = true;
		Debug.Log("TalkingData: session start");
	}

	/// <summary>
	/// Ends the running session, if any.
	/// </summary>
	public static void StopSession()
	{
		if (!inSession)
			return;
		inSession = false;
		Debug.Log("TalkingData: session stop");
	}
}
