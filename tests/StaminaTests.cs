/*
 * Exercises the stamina pool through its singleton: spending, saving to the user document,
 * recovery on frame ticks, crediting time away across restarts and pauses, the full-stamina notice
 * and the purchase popups. Back rewinds the saved recovery start so elapsed time is simulated
 * without waiting. Near allows up to two seconds below the expected value, since real time passes
 * while the test runs. The tests assume a full pool of 10 at the start and a recovery period of
 * 300 seconds, as OnlyDropOutOfFullStartsClock shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 5: stamina through StaminaManager.Instance.</summary>
public class StaminaTests : GameTest
{
	static StaminaManager SM
	{
		get { return StaminaManager.Instance; }
	}

	/// <summary>Moves the recovery start that many seconds into the past.</summary>
	static void Back(double seconds)
	{
		SM.StaminaStartingRecoveryTime = DateTime.UtcNow.AddSeconds(-seconds);
	}

	static void Near(double expected, double actual)
	{
		Assert.InRange(actual, expected - 2, expected + 0.5);
	}

	[Fact]
	public void SpendSaveAndRecover()
	{
		var changes = new List<string>();
		StaminaManager.OnStaminaChange listener = (b, a) => changes.Add(b + ">" + a);
		StaminaManager.OnStaminaChangeEvent += listener;
		Assert.True(SM.UseStamina(3));
		// Asking for 8 with 7 left fails and must leave the pool untouched, which the next
		// assertion checks.
		Assert.False(SM.UseStamina(8));
		Assert.Equal(7, SM.Stamina);
		Assert.Equal(7, xDataPrefs.Get(GameManager.UserDocument, "Stamina", 0));
		Assert.Equal(SM.StaminaStartingRecoveryTime.Ticks, xDataPrefs.Get(GameManager.UserDocument, "StaminaStartRecoveryTime", 0L));
		// 650 s gone: one point this frame, none the next.
		Back(650);
		// Although 650 s covers two 300 s periods, one frame credits only one point and restarts
		// the clock, so the surplus is not carried: SecondsLeft is back near 300.
		Tick();
		Assert.Equal(8, SM.Stamina);
		Tick();
		Assert.Equal(8, SM.Stamina);
		Near(300, SM.SecondsLeft);
		StaminaManager.OnStaminaChangeEvent -= listener;
		// Each change is reported as before>after, and the failed spend reports nothing.
		Assert.Equal(new[] { "10>7", "7>8" }, changes);
	}

	[Fact]
	public void OnlyDropOutOfFullStartsClock()
	{
		Assert.Equal(300, SM.SecondsLeft);
		Assert.Equal(0, SM.Progress);
		SM.UseStamina(1);
		Back(225);
		// This spend happens below full, so it keeps the running clock: 225 of 300 s gone leaves
		// 75 s and progress 0.75.
		SM.UseStamina(1);
		Near(75, SM.SecondsLeft);
		Assert.InRange(SM.Progress, 0.74f, 0.76f);
	}

	[Fact]
	public void RestartAndResumeCreditTimeAway()
	{
		SM.UseStamina(6);
		Back(750);
		// On restart the saved clock is credited in whole periods and the remainder kept: 750 s =
		// 2 × 300 + 150, so 4 becomes 6 with 150 s left.
		Engine.Reset();
		Application.persistentDataPath = Application.persistentDataPath;
		Assert.Equal(6, SM.Stamina);
		Near(150, SM.SecondsLeft);
		Back(610);
		// Resuming credits the same way: 610 s = 2 × 300 + 10, so 6 becomes 8 with 290 s left.
		Engine.SendApplicationPause(true);
		Engine.SendApplicationPause(false);
		Assert.Equal(8, SM.Stamina);
		Near(290, SM.SecondsLeft);
		// A start time never saved counts as long ago: full.
		xDataPrefs.Remove(GameManager.UserDocument, "StaminaStartRecoveryTime");
		Engine.Reset();
		Assert.Equal(10, SM.Stamina);
	}

	static List<string> Notices()
	{
		return Engine.Log.FindAll(l => l.Contains("showNotification"));
	}

	[Fact]
	public void PauseNotifiesOnceTimeToFull()
	{
		Engine.SendApplicationPause(true);
		Engine.SendApplicationPause(false);
		Assert.Empty(Notices());
		SM.UseStamina(3);
		Back(180);
		Engine.SendApplicationPause(true);
		// A second pause without a resume must not schedule another notice.
		Engine.SendApplicationPause(true);
		string n = Assert.Single(Notices());
		Assert.Contains(Localization.Get("msg-push-engery-full"), n);
		// The notice text ends with the fire time as Unix milliseconds before a closing
		// parenthesis. Three points are missing and 180 s of the first period are gone: 120 + 2 ×
		// 300 = 720 s to full.
		long at = long.Parse(n.Substring(n.LastIndexOf(' ') + 1).TrimEnd(')'));
		Near(720, (DateTime.UnixEpoch.AddMilliseconds(at) - DateTime.UtcNow).TotalSeconds);
		Engine.SendApplicationPause(false);
		Engine.SendApplicationPause(true);
		Assert.Equal(2, Notices().Count);
	}

	[Fact]
	public void PurchaseOfferPaths()
	{
		UIPopup p = PopupFsm.Build();
		SM.UseStamina(5);
		// Short of diamonds: the diamond shop is offered; leaving it answers nothing, buying there is unpaid.
		foreach (UIPopupResult shop in new[] { UIPopupResult.Cancel, UIPopupResult.OK })
		{
			SM.ShowPurchaseStamina("pre");
			// The tick lets the popup FSM enter the state the request set up.
			Tick();
			Assert.Equal("NotEnoughPower", PopupFsm.State);
			PopupFsm.Answer(UIPopupResult.OK);
			Assert.Equal("NotEnoughDiamonds", PopupFsm.State);
			PopupFsm.Answer(shop, 5);
		}
		Assert.Equal("Message", PopupFsm.State);
		Assert.Equal(Localization.Get("msg-purchase-failed"), p.msg_center.text);
		Assert.Equal(5, SM.Stamina);
		PopupFsm.Answer(UIPopupResult.OK);
		GameManager.PlusOrMinusPlayerDiamond(20);
		// With enough diamonds, OK on the first popup refills to full and the assertions pin the
		// diamond balance left afterwards.
		SM.ShowPurchaseStamina();
		Tick();
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal(10, SM.Stamina);
		Assert.Equal(10u, GameManager.PlayerDiamond);
		SM.ShowPurchaseStamina();
		Tick();
		// At full the request opens a different popup instead of selling.
		Assert.Equal("PowerIsFull", PopupFsm.State);
		AssertRanClean();
	}
}
