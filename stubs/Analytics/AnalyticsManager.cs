// Stand-in for the analytics facade (AnalyticsManager): events and sessions are printed, nothing is sent.
using UnityEngine;

/// <summary>
/// Reports game events. With no network work, each event is written to the log.
/// </summary>
public static class AnalyticsManager
{
	public static void logEventWithSingleParam(string eventId, string label, string paramKey, string paramValue)
	{
		Debug.Log(string.Format("Analytics: event {0} label '{1}' {2}={3}", eventId, label, paramKey, paramValue));
	}

	/// <summary>
	/// Opens the analytics session (see <see cref="TDAnalyticsPlugin.StartSession"/>).
	/// </summary>
	public static void onStartSession()
	{
		TDAnalyticsPlugin.StartSession();
	}
}
