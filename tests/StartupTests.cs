using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 1: the start-up scene's boot object.</summary>
public class StartupTests : GameTest
{
	[Fact]
	public void FreshInstallSetsLanguageGlobalsSoundAndFirstStartDay()
	{
		Localization.language = "Chinese";
		new GameObject("Initialize").AddComponent<Initialize>();
		Tick();

		Assert.Equal("English", Localization.language);
		Assert.True(FsmVariables.GlobalVariables.GetFsmBool("GOS/IsIntl").Value);
		Assert.True(PlayerPrefs.HasKey("Sound"));
		Assert.False(AudioController.Mute);
		Assert.False(xDataPrefs.Get("FirstStartup", true));
		DateTime firstDay = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "FirstStartupDay", DateTime.MinValue);
		Assert.True((DateTime.UtcNow - firstDay).TotalMinutes < 1);
	}
}
