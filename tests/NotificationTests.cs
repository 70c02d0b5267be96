/*
 * Checks that getting the notification manager builds its Java notifier and clears it. Each
 * message is logged as a showNotification call that carries an id from a saved counter and a UTC
 * time in milliseconds. Resuming the app clears notifications and restarts the counter, while
 * pausing leaves both alone.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Job 18: local notifications through the Android notifier.</summary>
public class NotificationTests : GameTest
{
	const string Java = "[Log] [Android] com.lanbenex.localnotification.LocalNotification.";

	[Fact]
	public void MessagesReachJavaWithGrowingSavedIdAndUtcMillis()
	{
		// The saved counter starts at 5 so the test can show it is reset: the first message below
		// still gets id 0.
		PlayerPrefs.SetInt("NotificationID", 5);
		NotificationManager manager = NotificationManager.Instance;
		Assert.Contains("[Log] [Android] new com.lanbenex.localnotification.LocalNotification()", Engine.Log);
		Assert.Contains(Java + "clearAllNotifications()", Engine.Log);

		// A local hour away from UTC must be converted.
		string zone = Environment.GetEnvironmentVariable("TZ");
		// TZ is switched to a zone offset from UTC and the TimeZoneInfo cache is dropped so the
		// new zone takes effect. The finally block restores both even if the call throws.
		Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
		TimeZoneInfo.ClearCachedData();
		long nine;
		try
		{
			manager.NotificationMessage("a", 9, false);
			// The expected value is today's local 9:00, computed while the zone is still set so it
			// matches what the manager saw.
			nine = new DateTimeOffset(DateTime.Today.AddHours(9)).ToUnixTimeMilliseconds();
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}
		manager.NotificationMessage("b", new DateTime(1970, 1, 1, 0, 0, 1, DateTimeKind.Utc), true);

		Assert.Contains(Java + "showNotification(0, a, " + nine + ")", Engine.Log);
		Assert.Contains(Java + "showNotification(1, b, 1000)", Engine.Log);
		Assert.Equal(2, PlayerPrefs.GetInt("NotificationID"));
	}

	[Fact]
	public void ResumeClearsAndRestartsIdsWhilePauseKeepsThem()
	{
		NotificationManager.Instance.NotificationMessage("a", 9, false);
		Engine.Log.Clear();

		// Pausing must log nothing and keep the counter at 1, left by the message above.
		Engine.SendApplicationPause(true);
		Assert.Empty(Engine.Log);
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationID"));

		Engine.SendApplicationPause(false);
		Assert.Contains(Java + "clearAllNotifications()", Engine.Log);
		Assert.Equal(0, PlayerPrefs.GetInt("NotificationID"));
		NotificationManager.Instance.NotificationMessage("b", 9, false);
		Assert.Contains(Engine.Log, l => l.StartsWith(Java + "showNotification(0, b, "));
	}
}
