/*
 * Tests the popup helper against a built popup state machine. Shows are queued and presented one
 * at a time, each page fills its widgets from the arguments and game state, and every answer
 * reaches the callback given at show time. Note builds callbacks that record who answered what
 * into answers. Toasts and treasure boxes are tested on a small two-state PlayMaker machine made
 * by Fsm, with the action running in Idle.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 6: popups, toasts and treasure boxes.</summary>
public class PopupTests : GameTest
{
	readonly List<string> answers = new List<string>();

	Action<UIPopupResult> Note(string who)
	{
		return r => answers.Add(who + ":" + r);
	}

	[Fact]
	public void QueueShowsOneAtATimeAndAnswers()
	{
		UIPopup p = PopupFsm.Build();
		// Two shows are queued. After two ticks only the message is up, and answering it brings up
		// the alert with the default popup title.
		UIPopup.ShowMessage("msg-quit-game", Note("m"), "title-TrialDone");
		UIPopup.ShowAlert("msg-RemindUpgrade", Note("a"));
		Tick(2);
		Assert.Equal("Message" + Localization.Get("title-TrialDone") + Localization.Get("msg-quit-game"), PopupFsm.State + p.title.text + p.msg_center.text);
		PopupFsm.Answer(UIPopupResult.Cancel);
		Assert.Equal("Alert" + Localization.Get("lb-title-Popup") + Localization.Get("msg-RemindUpgrade"), PopupFsm.State + p.title.text + p.msg_center.text);
		PopupFsm.Answer(UIPopupResult.OK);
		// Once the queue is empty, the centre text is cleared.
		Assert.Equal("", p.msg_center.text);
		Assert.Equal(new[] { "m:Cancel", "a:OK" }, answers);
	}

	[Fact]
	public void PagesFillTheirWidgets()
	{
		UIPopup p = PopupFsm.Build();
		// Experience is set to exactly what level 5 needs, so the level-up page shows 5 and an
		// unlock line.
		GameManager.PlayerExp = GameManager.LevelExp(5);
		UIPopup.ShowCustomized(UIPopup.Type.MissionIsHard, "zhuqiang13", null);
		UIPopup.ShowCustomized(UIPopup.Type.LevelUp, "up", null);
		// Coin and gem counts show as x300 and x4. The free reward shows its amount and the item
		// sprite named by its last argument.
		UIPopup.ShowReward(UIPopup.Type.DoubleReward, "m", 300, 4, 0, null, null);
		UIPopup.ShowReward(UIPopup.Type.FreeReward, "m", 0, 0, 3, "C4", null);
		UIPopup.ShowCustomized(UIPopup.Type.NotEnoughDiamonds, "msg-NotEnoughDiamonds", null);
		UIPopup.StartActivityIndicator("msg-purchase-failed");
		Tick();
		Assert.Equal("Thor zhuqiang13", p.msg_MissionIsHard.text + " " + p.sprite_MissionIsHard.spriteName);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal("up 5 Halo", p.msg_LevelUp.text + " " + p.label_LevelUp_Level.text + " " + p.label_LevelUp_Unlock.text);
		Assert.True(p.sprite_LevelUp.gameObject.activeSelf);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal("x300 x4", p.label_RewardCoins.text + " " + p.label_RewardDiamonds.text);
		Assert.True(p.btnDoubleReward.activeSelf);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal("x3 C4", p.label_RewardAmount.text + " " + p.sprite_FreeReward.spriteName);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.True(p.btnBuy.activeSelf && p.btnFree.activeSelf);
		Assert.Equal(Localization.Get("msg-NotEnoughDiamonds"), p.msg_bottom.text);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal("ActivityIndicator" + Localization.Get("msg-purchase-failed"), PopupFsm.State + p.msg_ActivityIndicator.text);
		// Level 1 unlocks a gun bought already: no unlock line.
		PopupFsm.Answer(UIPopupResult.Done);
		GameManager.PlayerExp = 0;
		UIPopup.ShowCustomized(UIPopup.Type.LevelUp, "up", null);
		Tick();
		Assert.Equal("", p.label_LevelUp_Unlock.text);
		Assert.False(p.sprite_LevelUp.gameObject.activeSelf);
	}

	[Fact]
	public void KillAllCancelsOrStops()
	{
		PopupFsm.Build();
		UIPopup.ShowMessage("1", Note("1"));
		UIPopup.ShowMessage("2", Note("2"));
		Tick();
		// KillAll cancels the showing message and drops the queued one, so only "1" gets an
		// answer.
		UIPopup.KillAll();
		Tick(2);
		Assert.Equal("Idle", PopupFsm.State);
		Assert.Equal(new[] { "1:Cancel" }, answers);
		UIPopup.StartActivityIndicator();
		Tick();
		// With only the activity indicator up, KillAll returns to Idle at once, with no Tick
		// needed.
		UIPopup.KillAll();
		Assert.Equal("Idle", PopupFsm.State);
		// The stop's action waits until the popup is idle again.
		int ran = 0;
		UIPopup.StartActivityIndicator();
		Tick();
		UIPopup.ShowMessage("3");
		UIPopup.StopActivityIndicator(() => ran++);
		Tick(6);
		Assert.Equal("Message", PopupFsm.State);
		Assert.Equal(0, ran);
		// The stop action runs once, and only after the message has been answered.
		PopupFsm.Answer(UIPopupResult.OK, 6);
		Assert.Equal(1, ran);
	}

	[Fact]
	public void NoPopupAnswersOkMisuseRefused()
	{
		// With no popup machine built, every show answers OK synchronously.
		UIPopup.ShowMessage("m", Note("m"));
		UIPopup.ShowAlert("a", Note("a"));
		UIPopup.ShowCustomized(UIPopup.Type.SaleVIP, "c", Note("c"));
		UIPopup.ShowReward(UIPopup.Type.FreeReward, "r", 1, 1, 1, "C4", Note("r"));
		Assert.Equal(new[] { "m:OK", "a:OK", "c:OK", "r:OK" }, answers);
		PopupFsm.Build();
		// Alert, Message and ActivityIndicator are refused through ShowCustomized. An error is
		// logged, the machine stays Idle and no callback fires, so answers stays at 4.
		foreach (UIPopup.Type t in new[] { UIPopup.Type.Alert, UIPopup.Type.Message, UIPopup.Type.ActivityIndicator })
			UIPopup.ShowCustomized(t, "x", Note("x"));
		Tick(2);
		Assert.Equal("Idle", PopupFsm.State);
		Assert.Contains("[Error] Should use ShowAlert(...).", Engine.Log);
		Assert.Equal(4, answers.Count);
	}

	[Fact]
	public void PowerCountdownCancelsWhenFull()
	{
		UIPopup p = PopupFsm.Build();
		// Using one stamina leaves 4:59 to regain it, and the countdown line sits above the price
		// message.
		StaminaManager.Instance.UseStamina(1);
		StaminaManager.Instance.ShowPurchaseStamina();
		Tick();
		string msg = string.Format(Localization.Get("msg-NotEnoughPower"), StaminaManager.STAMINE_DIAMOND_PRICE);
		Assert.Equal(string.Format(Localization.Get("msg-stamina-time-left"), 4, 59) + "\n" + msg, p.msg_bottom.text);
		// After filling, the countdown popup closes within 30 frames and the full-power page
		// follows within 31 more.
		StaminaManager.Instance.Fill();
		Tick(30);
		Assert.Equal("Idle", PopupFsm.State);
		Tick(31);
		Assert.Equal("PowerIsFull", PopupFsm.State);
		Assert.Equal(Localization.Get("msg-PowerIsFull"), p.msg_bottom.text);
	}

	/// <summary>"Idle" runs the action; show leads to "Show", back returns.</summary>
	static PlayMakerFSM Fsm(FsmStateAction action, string show, string back)
	{
		// The action's fields are filled under this object before the machine is made. The action
		// runs in Idle, and the show and back events move between Idle and Show.
		GameObject go = Child(new GameObject("Parent"), "Fsm");
		PopupFsm.Fill(action, go.transform);
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle", action);
		fsm.Fsm.AddState("Show");
		fsm.Fsm.AddTransition("Idle", show, "Show");
		fsm.Fsm.AddTransition("Show", back, "Idle");
		return fsm;
	}

	[Fact]
	public void ToastsShowOneAFrame()
	{
		UIToast toast = new UIToast();
		PlayMakerFSM fsm = Fsm(toast, "UI_Toast/Show", HutongGames.PlayMaker.Fsm.FinishedEvent);
		toast.uiCamera.orthographic = true;
		toast.uiCamera.orthographicSize = 1;
		// Each toast keeps the mouse position read when it was shown, so the two toasts land at
		// different points although both are shown before the first Tick.
		Input.mousePosition = new Vector3(810, 480, 0);
		UIToast.ShowUseDiamonds(20);
		Input.mousePosition = new Vector3(5000, -10, 0);
		UIToast.Show("msg-quit-game");
		// Both toasts are queued, and one is shown per Tick in order.
		Tick();
		Assert.Equal("-20 gems", toast.msg.text + " " + toast.sprite.spriteName);
		Assert.Equal(new Vector2(0.28125f, -0.5f), XY(fsm));
		Tick();
		Assert.Equal(Localization.Get("msg-quit-game"), toast.msg.text);
		Assert.Equal(new Vector2(0.5625f, -1f), XY(fsm));
	}

	static Vector2 XY(PlayMakerFSM fsm)
	{
		return new Vector2(fsm.Fsm.GetFsmFloat("X").Value, fsm.Fsm.GetFsmFloat("Y").Value);
	}

	[Fact]
	public void TreasureBoxesShowOpenAndHide()
	{
		UITreasureBox box = new UITreasureBox();
		PlayMakerFSM fsm = Fsm(box, "TreasureBox/Show", "TreasureBox/Hide");
		Engine.RegisterResource("Prefabs/TreasureBox", new GameObject("TreasureBox"));
		// The second show is queued. Its duration is 2 seconds when none is given, which shows
		// once the first box hides.
		UITreasureBox.Show("a", 3f);
		UITreasureBox.Show("b");
		Tick();
		Assert.Equal("Show", fsm.ActiveStateName);
		Assert.Equal(3f, fsm.Fsm.GetFsmFloat("duration").Value);
		Assert.Equal(1, box.model.transform.childCount);
		// Opening keeps the box shown past 44 frames and hides it by 46, which also removes the
		// loaded model.
		box.openBox();
		Tick(44);
		Assert.Equal("Show", fsm.ActiveStateName);
		Tick(2);
		Assert.Equal("Idle", fsm.ActiveStateName);
		Assert.Equal(0, box.model.transform.childCount);
		Tick();
		Assert.Equal(2f, fsm.Fsm.GetFsmFloat("duration").Value);
	}
}
