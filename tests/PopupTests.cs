using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 6: popups, toasts and treasure boxes through their FSMs.</summary>
public class PopupTests : GameTest
{
	readonly List<string> answers = new List<string>();

	Action<UIPopupResult> Note(string who)
	{
		return r => answers.Add(who + ":" + r);
	}

	[Fact]
	public void RequestsShowOneAtATimeAndTheCallbackGetsTheResult()
	{
		UIPopup p = PopupFsm.Build();
		UIPopup.ShowMessage("msg-quit-game", Note("m"), "title-TrialDone");
		UIPopup.ShowAlert("msg-RemindUpgrade", Note("a"));
		Tick(2);
		Assert.Equal("Message", PopupFsm.State);
		Assert.Equal(Localization.Get("title-TrialDone"), p.title.text);
		Assert.Equal(Localization.Get("msg-quit-game"), p.msg_center.text);
		PopupFsm.Answer(UIPopupResult.Cancel);
		Assert.Equal("", p.msg_center.text);
		Tick();
		Assert.Equal("Alert", PopupFsm.State);
		Assert.Equal(Localization.Get("lb-title-Popup"), p.title.text);
		PopupFsm.Answer(UIPopupResult.OK);
		Assert.Equal(new[] { "m:Cancel", "a:OK" }, answers);
	}

	[Fact]
	public void PagesFillTheWidgetsOfTheirType()
	{
		UIPopup p = PopupFsm.Build();
		GameManager.PlayerExp = GameManager.LevelExp(5);
		UIPopup.ShowCustomized(UIPopup.Type.MissionIsHard, "zhuqiang13", null);
		UIPopup.ShowCustomized(UIPopup.Type.LevelUp, "up", null);
		UIPopup.ShowReward(UIPopup.Type.DoubleReward, "m", 300, 4, 0, null, null);
		UIPopup.ShowReward(UIPopup.Type.FreeReward, "m", 0, 0, 3, "C4", null);
		UIPopup.ShowCustomized(UIPopup.Type.NotEnoughDiamonds, "msg-NotEnoughDiamonds", null);
		UIPopup.StartActivityIndicator("msg-purchase-failed");

		Tick();
		Assert.Equal("Thor", p.msg_MissionIsHard.text);
		Assert.Equal("zhuqiang13", p.sprite_MissionIsHard.spriteName);
		Next();
		Assert.Equal("LevelUp", PopupFsm.State);
		Assert.Equal("up", p.msg_LevelUp.text);
		Assert.Equal("5", p.label_LevelUp_Level.text);
		Assert.Equal("Halo", p.label_LevelUp_Unlock.text);
		Assert.True(p.sprite_LevelUp.gameObject.activeSelf);
		Next();
		Assert.Equal(new[] { "x300", "x4" }, new[] { p.label_RewardCoins.text, p.label_RewardDiamonds.text });
		Assert.True(p.btnDoubleReward.activeSelf);
		Next();
		Assert.Equal(new[] { "x3", "C4" }, new[] { p.label_RewardAmount.text, p.sprite_FreeReward.spriteName });
		Next();
		Assert.True(p.btnBuy.activeSelf && p.btnFree.activeSelf);
		Assert.Equal(Localization.Get("msg-NotEnoughDiamonds"), p.msg_bottom.text);
		Next();
		Assert.Equal("ActivityIndicator", PopupFsm.State);
		Assert.Equal(Localization.Get("msg-purchase-failed"), p.msg_ActivityIndicator.text);
		Assert.False(p.btnBuy.activeSelf);

		// A level that unlocks a gun already bought shows no unlock line.
		UIPopup.KillAll();
		GameManager.PlayerExp = 0;
		UIPopup.ShowCustomized(UIPopup.Type.LevelUp, "up", null);
		Tick();
		Assert.Equal("", p.label_LevelUp_Unlock.text);
		Assert.False(p.sprite_LevelUp.gameObject.activeSelf);
	}

	static void Next()
	{
		PopupFsm.Answer(UIPopupResult.OK);
		Tick();
	}

	[Fact]
	public void KillAllEmptiesTheQueueAndCancelsOrStopsTheOneShown()
	{
		PopupFsm.Build();
		UIPopup.ShowMessage("1", Note("1"));
		UIPopup.ShowMessage("2", Note("2"));
		Tick();
		UIPopup.KillAll();
		Tick(2);
		Assert.Equal("Idle", PopupFsm.State);
		Assert.Equal(new[] { "1:Cancel" }, answers);

		UIPopup.StartActivityIndicator();
		Tick();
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
		PopupFsm.Answer(UIPopupResult.OK);
		Tick(6);
		Assert.Equal(1, ran);
	}

	[Fact]
	public void WithoutThePopupTheCallbackAnswersOkAndMisusedTypesAreRefused()
	{
		UIPopup.ShowMessage("m", Note("m"));
		UIPopup.ShowAlert("a", Note("a"));
		UIPopup.ShowCustomized(UIPopup.Type.SaleVIP, "c", Note("c"));
		UIPopup.ShowReward(UIPopup.Type.FreeReward, "r", 1, 1, 1, "C4", Note("r"));
		Assert.Equal(new[] { "m:OK", "a:OK", "c:OK", "r:OK" }, answers);

		PopupFsm.Build();
		foreach (UIPopup.Type t in new[] { UIPopup.Type.Alert, UIPopup.Type.Message, UIPopup.Type.ActivityIndicator })
			UIPopup.ShowCustomized(t, "x", Note("x"));
		Tick(2);
		Assert.Equal("Idle", PopupFsm.State);
		Assert.Contains("[Error] Should use ShowAlert(...).", Engine.Log);
		Assert.Equal(4, answers.Count);
	}

	[Fact]
	public void PowerCountdownCancelsOnceStaminaIsFullAndOffersAgain()
	{
		UIPopup p = PopupFsm.Build();
		StaminaManager.Instance.UseStamina(1);
		StaminaManager.Instance.ShowPurchaseStamina();
		Tick();
		string msg = string.Format(Localization.Get("msg-NotEnoughPower"), StaminaManager.STAMINE_DIAMOND_PRICE);
		Assert.Equal(string.Format(Localization.Get("msg-stamina-time-left"), 4, 59) + "\n" + msg, p.msg_bottom.text);

		StaminaManager.Instance.Fill();
		Tick(30);
		Assert.Equal("Idle", PopupFsm.State);
		Tick(31);
		Assert.Equal("PowerIsFull", PopupFsm.State);
		Assert.Equal(Localization.Get("msg-PowerIsFull"), p.msg_bottom.text);
	}

	[Fact]
	public void ToastsShowOneAFrameAtTheConvertedPosition()
	{
		PopupFsm.Clear();
		GameObject parent = new GameObject("Toasts");
		GameObject go = new GameObject("Toast");
		go.transform.parent = parent.transform;
		UIToast toast = new UIToast();
		PopupFsm.Fill(toast, go.transform);
		toast.uiCamera.orthographic = true;
		toast.uiCamera.orthographicSize = 1;
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle", toast);
		fsm.Fsm.AddState("Show");
		fsm.Fsm.AddTransition("Idle", "UI_Toast/Show", "Show");
		fsm.Fsm.AddTransition("Show", Fsm.FinishedEvent, "Idle");

		Input.mousePosition = new Vector3(810, 480, 0);
		UIToast.ShowUseDiamonds(20);
		Input.mousePosition = new Vector3(5000, -10, 0);
		UIToast.Show("msg-quit-game");
		Tick();
		Assert.Equal(new[] { "-20", "gems" }, new[] { toast.msg.text, toast.sprite.spriteName });
		Assert.Equal(0.28125f, fsm.Fsm.GetFsmFloat("X").Value, 4);
		Assert.Equal(-0.5f, fsm.Fsm.GetFsmFloat("Y").Value, 4);
		Tick();
		Assert.Equal(Localization.Get("msg-quit-game"), toast.msg.text);
		Assert.Equal(0.5625f, fsm.Fsm.GetFsmFloat("X").Value, 4);
		Assert.Equal(-1f, fsm.Fsm.GetFsmFloat("Y").Value, 4);
	}

	[Fact]
	public void TreasureBoxesShowWithTheirDurationOpenAndHide()
	{
		PopupFsm.Clear();
		GameObject prefab = new GameObject("TreasureBox");
		prefab.SetActive(false);
		Engine.RegisterResource("Prefabs/TreasureBox", prefab);
		prefab.SetActive(true);
		GameObject go = new GameObject("Box");
		UITreasureBox box = new UITreasureBox();
		PopupFsm.Fill(box, go.transform);
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle", box);
		fsm.Fsm.AddState("Show");
		fsm.Fsm.AddTransition("Idle", "TreasureBox/Show", "Show");
		fsm.Fsm.AddTransition("Show", "TreasureBox/Hide", "Idle");

		UITreasureBox.Show("a", 3f);
		UITreasureBox.Show("b");
		Tick();
		Assert.Equal("Show", fsm.ActiveStateName);
		Assert.Equal(3f, fsm.Fsm.GetFsmFloat("duration").Value);
		Assert.Equal(1, box.model.transform.childCount);
		box.openBox();
		Tick(44, 1f / 30f);
		Assert.Equal("Show", fsm.ActiveStateName);
		Tick(2);
		Assert.Equal("Idle", fsm.ActiveStateName);
		Assert.Equal(0, box.model.transform.childCount);
		Tick();
		Assert.Equal("Show", fsm.ActiveStateName);
		Assert.Equal(2f, fsm.Fsm.GetFsmFloat("duration").Value);
	}
}
