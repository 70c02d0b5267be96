/*
 * Covers the boot object of the start-up scene: Boot adds Initialize to a new object and runs one
 * frame. Engine.Reset between boots acts as a restart, while values saved through xDataPrefs
 * persist. The tests check first-install defaults, that later starts keep the player's choices,
 * the payment analytics event sent once per tier rise, session start and stop around pauses and
 * quit, the NGUI thresholds set after a level load, Escape handling and the DEBUG filter. Count
 * matches a substring anywhere in the captured log.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 1: the start-up scene's boot object.</summary>
public class StartupTests : GameTest
{
	private static void Boot()
	{
		new GameObject("Initialize").AddComponent<Initialize>();
		Tick();
	}

	private static void Escape()
	{
		Input.SetKeyUp(KeyCode.Escape);
		Tick();
	}

	private static int Count(string text)
	{
		return Engine.Log.FindAll(l => l.Contains(text)).Count;
	}

	/// <summary>A later start: earlier-saved first start, the stored pay tiers and chapter level.</summary>
	private static void Profile(double hoursBack, int tier, int previous, string chapter)
	{
		// Setting FirstStartup false makes the boot take the later-start path, so the values
		// written here are read instead of reset.
		string p = TDAnalyticsPlugin.TDProfile;
		xDataPrefs.Set("FirstStartup", false);
		xDataPrefs.Set(p, "FirstStartupDay", DateTime.UtcNow.AddHours(-hoursBack));
		xDataPrefs.Set(p, "TotalPayRangeIndex", tier);
		xDataPrefs.Set(p, "TotalPayRangeIndexPrevious", previous);
		xDataPrefs.Set(p, "ChapterLevel", chapter);
	}

	[Fact]
	public void FreshInstallSetsLanguageGlobalsSoundAndFirstStartDay()
	{
		typeof(GameManager).GetField("signature", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Localization.language = "Chinese";
		Boot();

		// A first start replaces the current language with English and sets the international flag
		// in the global FSM variables.
		Assert.Equal("English", Localization.language);
		Assert.True(FsmVariables.GlobalVariables.GetFsmBool("GOS/IsIntl").Value);
		Assert.True(PlayerPrefs.HasKey("Sound"));
		Assert.False(AudioController.Mute);
		Assert.False(xDataPrefs.Get("FirstStartup", true));
		DateTime firstDay = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "FirstStartupDay", DateTime.MinValue);
		Assert.True((DateTime.UtcNow - firstDay).TotalMinutes < 1);
		Assert.NotEmpty(xDataPrefs.Get(GameManager.UserDocument, "InstallID", string.Empty));
		Assert.Equal(0, Count("Payment"));

		// Second start: the player's choices stay.
		Localization.language = "Chinese";
		AudioController.Mute = true;
		Engine.Reset();
		Boot();
		// A later start leaves the language alone, and the international flag follows it, false
		// for Chinese.
		Assert.Equal("Chinese", Localization.language);
		Assert.False(FsmVariables.GlobalVariables.GetFsmBool("GOS/IsIntl").Value);
		Assert.True(AudioController.Mute);
		Assert.Equal(firstDay, xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "FirstStartupDay", DateTime.MinValue));
	}

	[Fact]
	public void PayTierRiseADayAfterFirstStartSendsOnePaymentEvent()
	{
		// First start 24 hours ago, tier 2 now and no earlier tier recorded (-1): the rise is
		// reported once, labelled with the tier's range and the chapter level, and the tier is
		// saved as the previous one.
		Profile(24, 2, -1, "1-3");
		Boot();
		Assert.Equal(1, Count("Analytics: event Payment label '' 6-20=1-3"));
		Assert.Equal(2, xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", -1));

		Engine.Reset();
		// Same tier on the next start: nothing is sent.
		Boot();
		Assert.Equal(0, Count("Payment"));

		// Raising the stored tier to 4 sends a second event with that tier's range.
		xDataPrefs.Set(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndex", 4);
		Engine.Reset();
		Boot();
		Assert.Equal(1, Count("Analytics: event Payment label '' 51-100=1-3"));
		Assert.Equal(4, xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", -1));
	}

	[Fact]
	public void NoPaymentEventWithinADayOrWithoutChapterLevel()
	{
		// 23 hours is under a day, so even with a rise from tier 1 to 2 nothing is sent.
		Profile(23, 2, 1, "1-3");
		Boot();
		Assert.Equal(0, Count("Payment"));

		// Past a day but with no chapter level, nothing is sent and the previous tier is not
		// updated, staying -1.
		Profile(48, 2, -1, string.Empty);
		Engine.Reset();
		Boot();
		Assert.Equal(0, Count("Payment"));
		Assert.Equal(-1, xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", 0));
	}

	[Fact]
	public void SessionFollowsStartPauseAndQuit()
	{
		Boot();
		Engine.SendApplicationPause(true);
		Engine.SendApplicationPause(false);
		Application.Quit();

		// Each pause stops the session and each resume starts a new one; quitting stops it and
		// destroys Chartboost, in this order.
		Assert.Equal(new List<string> { "[Log] TalkingData: session start", "[Log] TalkingData: session stop",
			"[Log] TalkingData: session start", "[Log] TalkingData: session stop", "[Log] Chartboost: destroyed" },
			Engine.Log.FindAll(l => l.Contains("session") || l.Contains("Chartboost")));
	}

	[Fact]
	public void LevelLoadSetsNguiThresholdsFromTheScreen()
	{
		Boot();
		// Keeping Initialize alive across the load lets it react to the new scene; three frames
		// let the async load finish and the UICamera appear.
		UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("Initialize"));
		Engine.RegisterScene("Menu", () => new GameObject("UI Root").AddComponent<UICamera>());
		Application.LoadLevelAsync("Menu");
		Tick(3);

		UICamera cam = UICamera.eventHandler;
		// The four thresholds are compared to one decimal place.
		Assert.Equal(11.0, cam.mouseDragThreshold, 1);
		Assert.Equal(11.0, cam.touchDragThreshold, 1);
		Assert.Equal(55.1, cam.mouseClickThreshold, 1);
		Assert.Equal(55.1, cam.touchClickThreshold, 1);
		AssertRanClean();
	}

	[Fact]
	public void EscapeIsIgnoredWhileGuidingOrLoadingElseQuits()
	{
		Boot();
		GameManager.IsGuiding = true;
		Escape();
		GameManager.IsGuiding = false;
		Assert.False(Engine.QuitRequested);

		// An async load held before activation counts as still loading, so Escape is ignored.
		Application.LoadLevelAsync("Menu").allowSceneActivation = false;
		Escape();
		Assert.False(Engine.QuitRequested);

		// With no popup FSM the quit alert answers OK at once.
		Engine.Reset();
		Boot();
		Escape();
		Assert.True(Engine.QuitRequested);
		// Removes the quit alert the last Escape opened.
		UIPopup.KillAll();
	}

	[Fact]
	public void EscapeInGamePausesKillsPopupsAndCancelUnpausesOnlyItsPause()
	{
		UIPopup.KillAll();
		PopupFsm.Build();
		Boot();
		List<UIPopupResult> answers = new List<UIPopupResult>();
		UIPopup.ShowMessage("first", answers.Add);
		UIPopup.ShowMessage("second", answers.Add);
		Tick();
		Assert.Equal("Message", PopupFsm.State);

		GameManager.IsInGaming = true;
		// In a game, Escape answers Cancel to the message showing, gives the second message no
		// answer, pauses time and opens the quit alert.
		Escape();
		GameManager.IsInGaming = false;
		Assert.Equal(new[] { UIPopupResult.Cancel }, answers);
		Tick();
		Assert.Equal("Alert", PopupFsm.State);
		Assert.Equal(0f, Time.timeScale);
		// Cancel on this alert undoes only the pause it made: time resumes and no further answers
		// arrive.
		PopupFsm.Answer(UIPopupResult.Cancel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { UIPopupResult.Cancel }, answers);

		// Outside a game, Cancel leaves another pause alone; OK quits.
		TimeManager.PauseGame();
		Escape();
		Tick();
		// Here the pause came from elsewhere, so Cancel leaves time at 0.
		PopupFsm.Answer(UIPopupResult.Cancel);
		Assert.Equal(0f, Time.timeScale);
		TimeManager.UnpauseGame();
		Escape();
		Tick();
		Assert.False(Engine.QuitRequested);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.True(Engine.QuitRequested);
		AssertRanClean();
	}

	[Fact]
	public void DebugDropsOnlyLevellessLinesWhileDisabled()
	{
		// While disabled, plain Log, LogWithTag, DrawLine and DrawRay are dropped; info, warning,
		// error and exception lines still reach the log, tagged ones as [tag] text.
		DEBUG.Disabled = true;
		DEBUG.Log("a");
		DEBUG.LogWithTag("t", "b");
		DEBUG.DrawLine(Vector3.zero, Vector3.one);
		DEBUG.DrawRay(Vector3.zero, Vector3.up);
		DEBUG.LogInfoWithTag("net", "lost");
		DEBUG.LogWarning("w");
		DEBUG.LogErrorWithTag("e", "x");
		DEBUG.LogException(new InvalidOperationException("boom"));
		Assert.Equal(new List<string> { "[Log] [net] lost", "[Warning] w", "[Error] [e] x",
			"[Exception] System.InvalidOperationException: boom" }, Engine.Log);

		DEBUG.Disabled = false;
		DEBUG.LogWithTag("t", "b");
		DEBUG.DrawLine(Vector3.zero, Vector3.one);
		// Re-enabled, the next two lines follow the four kept earlier at indexes 0 to 3.
		Assert.Equal("[Log] [t] b", Engine.Log[4]);
		Assert.StartsWith("[DrawLine]", Engine.Log[5]);
	}
}
