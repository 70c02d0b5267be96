/*
 * Checks the UI screen lifecycle driven by a host FSM, plus NGUI-based components used around
 * screens. Screen builds an inactive screen with a panel, a host FSM running Idle, Start, Show,
 * Running, Pause, Hide and Stop, and a child listener FSM whose states, one per UIState name and
 * entered by global UI/ events, record what the screen broadcasts. Open builds a controller FSM
 * whose InitializeUI state stores the screen in the ui variable and whose ActivateUI state shows
 * it with the chosen tween until the controller gets Close. The global ActiveUI/<type> variable
 * tracks the open screen of each type.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 16: UI screens driven by their host FSMs, and the UI components around them.</summary>
public class UIScreenTests : GameTest
{
	/// <summary>Notes the name of each state it enters.</summary>
	class Note : FsmStateAction
	{
		/// <summary>
		/// Shared with the test, so entries arrive in the order states are entered.
		/// </summary>
		public List<string> Log;

		public override void OnEnter()
		{
			// State.Name is the listener state entered, which is named after the UIState sent.
			Log.Add(State.Name);
		}
	}

	/// <summary>A screen as a scene holds it: inactive, a panel, the host FSM and a child FSM noting the UI/ events.</summary>
	static GameObject Screen(string name, out List<string> heard)
	{
		GameObject go = new GameObject(name);
		// Starting inactive means nothing runs until ActivateUI turns it on.
		go.SetActive(false);
		go.AddComponent<UIPanel>();
		PlayMakerFSM host = go.AddComponent<PlayMakerFSM>();
		host.FsmName = "UI_FSM_Host";
		Fsm f = host.Fsm;
		f.AddState("Idle", new UIInitialize());
		f.AddState("Start", new UIStart());
		f.AddState("Show", new UIShow());
		f.AddState("Running", new UIRunning());
		f.AddState("Pause", new UIPause());
		f.AddState("Hide", new UIHide());
		f.AddState("Stop", new UIStop());
		f.AddTransition("Idle", "UI_HOST/START", "Start");
		f.AddTransition("Start", "FINISHED", "Show");
		f.AddTransition("Show", "FINISHED", "Running");
		f.AddTransition("Running", "UI_HOST/PAUSE", "Pause");
		f.AddTransition("Pause", "UI_HOST/RESUME", "Running");
		// STOP is global, so a screen can close from Running or Pause; it then passes through Hide
		// to Stop.
		f.AddGlobalTransition("UI_HOST/STOP", "Hide");
		f.AddTransition("Hide", "FINISHED", "Stop");

		PlayMakerFSM listener = Child(go, "listener").AddComponent<PlayMakerFSM>();
		listener.Fsm.AddState("Wait");
		heard = new List<string>();
		foreach (string s in Enum.GetNames(typeof(UIState)))
		{
			listener.Fsm.AddState(s, new Note { Log = heard });
			// Each UIState name becomes a global event with the UI/ prefix, so the listener logs
			// whatever order the screen sends.
			listener.Fsm.AddGlobalTransition("UI/" + s, s);
		}
		return go;
	}

	/// <summary>A controller FSM: InitializeUI stores the screen, then ActivateUI opens it until "Close".</summary>
	static PlayMakerFSM Open(GameObject screen, UIType type, TweenType tween)
	{
		PlayMakerFSM ctl = new GameObject("ctl").AddComponent<PlayMakerFSM>();
		// InitializeUI copies each screen into the matching storeUIs variable, and ActivateUI
		// reads the variable of the same name in the next state.
		ctl.Fsm.AddState("Init", new InitializeUI { uiType = type, UIs = new[] { screen }, storeUIs = new[] { new FsmGameObject("ui") } });
		ctl.Fsm.AddState("Open", new ActivateUI { uiGameObject = new FsmGameObject("ui"), tweenType = tween });
		ctl.Fsm.AddState("Closed");
		ctl.Fsm.AddTransition("Init", "FINISHED", "Open");
		ctl.Fsm.AddTransition("Open", "Close", "Closed");
		return ctl;
	}

	static string Host(GameObject screen)
	{
		return screen.GetComponent<PlayMakerFSM>().ActiveStateName;
	}

	static GameObject ActiveUI(UIType type)
	{
		return FsmVariables.GlobalVariables.GetFsmGameObject("ActiveUI/" + type).Value;
	}

	[Fact]
	public void ScreenStartsShowsRunsHidesAndStopsTellingItsListeners()
	{
		List<string> heard;
		GameObject screen = Screen("major", out heard);
		UIPanel panel = screen.GetComponent<UIPanel>();
		PlayMakerFSM ctl = Open(screen, UIType.Major, TweenType.Alpha);
		List<UIState> monitor = new List<UIState>();
		Tick(1, 0.1f);

		// One frame activates the screen, stores it, registers it as the active Major and starts
		// the alpha tween from 0.
		Assert.True(screen.activeSelf);
		Assert.Same(screen, ctl.FsmVariables.GetFsmGameObject("ui").Value);
		Assert.Same(screen, ActiveUI(UIType.Major));
		Assert.Equal(0f, panel.alpha);
		Assert.Equal("Show", Host(screen));
		// UIStateChange exists only after activation, so this monitor misses START; compare the
		// two lists at the end.
		screen.GetComponent<UIStateChange>().OnStateChange += monitor.Add;
		Tick(3, 0.1f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal("Running", Host(screen));

		ctl.SendEvent("Close");
		// Closing clears the active-screen variable at once, before the hide tween plays.
		Assert.Null(ActiveUI(UIType.Major));
		Tick(3, 0.1f);
		Assert.Equal(0f, panel.alpha);
		Assert.Equal("Stop", Host(screen));
		// AWAKE and SLEEP mark entering and leaving Running.
		Assert.Equal(new[] { "START", "SHOW", "AWAKE", "SLEEP", "HIDE", "STOP" }, heard);
		Assert.Equal(new[] { UIState.SHOW, UIState.AWAKE, UIState.SLEEP, UIState.HIDE, UIState.STOP }, monitor);
		// For an alpha tween the recorded TweenTime is 0.
		Assert.Equal(0f, ctl.FsmVariables.GetFsmFloat("TweenTime").Value);
		AssertRanClean();
	}

	[Fact]
	public void MinorOrPopupPausesTheScreenBeneathUntilItHides()
	{
		List<string> major, minor, popup;
		GameObject main = Screen("major", out major);
		Open(main, UIType.Major, TweenType.Alpha);
		Tick(4, 0.1f);
		GameObject over = Screen("minor", out minor);
		PlayMakerFSM ctl = Open(over, UIType.Minor, TweenType.Scale);
		Tick(1, 0.1f);
		// Opening a Minor over the Major pauses it in the same frame; the Scale tween grows the
		// new screen from zero.
		Assert.Equal("Pause", Host(main));
		Assert.Equal(Vector3.zero, over.transform.localScale);
		Tick(3, 0.1f);
		Assert.Equal(Vector3.one, over.transform.localScale);
		Assert.Equal("Running", Host(over));

		ctl.SendEvent("Close");
		Tick(3, 0.1f);
		Assert.Equal(Vector3.zero, over.transform.localScale);
		Assert.Equal("Running", Host(main));
		// The Major gets SLEEP when covered and AWAKE when uncovered, with no extra START or SHOW.
		Assert.Equal(new[] { "START", "SHOW", "AWAKE", "SLEEP", "AWAKE" }, major);

		// A Popup pauses the Major the same way.
		ctl = Open(Screen("popup", out popup), UIType.Popup, TweenType.Alpha);
		Tick(1, 0.1f);
		Assert.Equal("Pause", Host(main));
		Tick(3, 0.1f);
		ctl.SendEvent("Close");
		Tick(3, 0.1f);
		Assert.Equal("Running", Host(main));
	}

	[Fact]
	public void SpecialTweenIsMeasuredPlayedBothWaysAndItsLengthWrittenOnExit()
	{
		List<string> heard;
		GameObject screen = Screen("special", out heard);
		GameObject part = Child(screen, "part");
		TweenAlpha fade = part.AddComponent<TweenAlpha>();
		UISprite sprite = part.AddComponent<UISprite>();
		// Tween length is delay 0.1 + duration 0.3 = 0.4 s.
		fade.from = 0f;
		fade.delay = 0.1f;
		fade.duration = 0.3f;
		PlayMakerFSM ctl = Open(screen, UIType.Major, TweenType.Special);
		Tick(1, 0.1f);
		// With the Special tween the panel is at full alpha from the start and the child's own
		// TweenAlpha does the fade.
		Assert.Equal(1f, screen.GetComponent<UIPanel>().alpha);
		Assert.Equal("Show", Host(screen));
		Tick(5, 0.1f);
		Assert.Equal("Running", Host(screen));
		Assert.Equal(1f, sprite.alpha);

		ctl.SendEvent("Close");
		// On Close the controller's TweenTime gets the measured 0.4 s, and the child tween plays
		// back to 0.
		Assert.Equal(0.4f, ctl.FsmVariables.GetFsmFloat("TweenTime").Value, 4);
		Tick(6, 0.1f);
		Assert.Equal("Stop", Host(screen));
		Assert.Equal(0f, sprite.alpha);
		Assert.Equal(0f, screen.GetComponent<UIPanel>().alpha);
	}

	[Fact]
	public void CameraEffectCallsRegisterByStateFirstDepthWinsAndQualityZeroForcesOff()
	{
		Camera cam = new GameObject("fx").AddComponent<Camera>();
		UIToggle effect = new GameObject("effect").AddComponent<UIToggle>();
		cam.gameObject.AddComponent<CameraEffectsUseImageEffects>().imageEffects = new MonoBehaviour[] { effect };
		GameObject a = new GameObject("a"), b = new GameObject("b");
		a.AddComponent<CameraEffectsCall>().depth = 3f;
		// Two callers with depths 3 and 9; each reacts to its own UIStateChange once that is
		// added.
		b.AddComponent<CameraEffectsCall>().depth = 9f;
		Tick();
		// With no caller active, the effect camera is off.
		Assert.False(cam.enabled);
		UIStateChange ma = a.AddComponent<UIStateChange>(), mb = b.AddComponent<UIStateChange>();
		Tick();
		try
		{
			ma.Call(UIState.START);
			mb.Call(UIState.AWAKE);
			// START registers a first, then AWAKE registers b; the first registered keeps control,
			// so depth is 3.
			Assert.Equal(3f, cam.depth);
			Assert.True(cam.enabled && effect.enabled);
			ma.Call(UIState.STOP);
			// After a stops, b's depth 9 takes over.
			Assert.Equal(9f, cam.depth);
			QualitySettings.SetQualityLevel(0);
			Messenger.Broadcast("OnQualityChange");
			// Quality level 0 forces the camera and its effects off while a caller is still
			// active; going back to 2 turns the camera on again.
			Assert.False(cam.enabled || effect.enabled);
			QualitySettings.SetQualityLevel(2);
			Messenger.Broadcast("OnQualityChange");
			Assert.True(cam.enabled);
			mb.Call(UIState.SLEEP);
			// Once b sleeps no caller is left and everything goes off.
			Assert.False(cam.enabled || effect.enabled);
		}
		finally
		{
			// Puts the quality level back to 2 even when an assertion fails.
			QualitySettings.SetQualityLevel(2);
		}
	}

	[Fact]
	public void TopBarIsClonedPerParentAndFollowsCashStaminaAndExperienceLevelByLevel()
	{
		GameObject bar = new GameObject("bar");
		bar.SetActive(false);
		bar.AddComponent<UIPanel>();
		ProgressGrid grid = Child(bar, "grid").AddComponent<ProgressGrid>();
		grid.cellTemplate = Child(bar, "cell").AddComponent<UISprite>();
		// The bar is an inactive template; InitTopBar clones it once under each parent.
		bar.AddComponent<PlayMakerFSM>().Fsm.AddState("Run", new UITopBar
		{
			Cash = Child(bar, "cash").AddComponent<UILabel>().gameObject, Diamond = Child(bar, "diamond").AddComponent<UILabel>().gameObject,
			Stamina = Child(bar, "stamina").AddComponent<UILabel>().gameObject, StaminaProgress = grid, Exp = Child(bar, "exp").AddComponent<UIProgressBar>().gameObject,
			ExpLabel = new GameObject("expLabel"), LevelLabel = Child(bar, "level").AddComponent<UILabel>(), cashChangeAudio = new AudioClip()
		});
		Transform p1 = new GameObject("p1").transform, p2 = new GameObject("p2").transform;
		new GameObject("init").AddComponent<PlayMakerFSM>().Fsm.AddState("A", new InitTopBar
		{
			TopBar = bar.transform, Parents = new[] { p1, p2 },
			Cotrols = new[] { new TopBarControl { NoBack = true }, new TopBarControl { NoShop = true } }
		});
		List<AudioClip> sounds = new List<AudioClip>();
		Messenger.AddListener<AudioClip>("PlayAudioEffect", sounds.Add);
		Tick(2);

		// The template itself is destroyed, so its Unity null check is false.
		Assert.False(bar);
		FsmVariables v1 = p1.GetComponentInChildren<PlayMakerFSM>().FsmVariables, v2 = p2.GetComponentInChildren<PlayMakerFSM>().FsmVariables;
		// Control flags map to FSM bools: NoBack clears CanBack on the first clone, NoShop clears
		// CanShop on the second.
		Assert.Equal(new[] { false, true, true }, new[] { v1.GetFsmBool("CanBack").Value, v1.GetFsmBool("CanShop").Value, v2.GetFsmBool("CanBack").Value });
		Assert.False(v2.GetFsmBool("CanShop").Value);
		Func<string, string> text = n => p1.GetChild(0).Find(n).GetComponent<UILabel>().text;
		Assert.Equal(GameManager.PlayerCash.ToString(), text("cash"));
		Assert.Equal("10", text("stamina"));
		Assert.Equal("Lv.1", text("level"));
		Tick(3);
		// Three idle frames play no sound, so the first values are shown without animation.
		Assert.Empty(sounds);

		GameManager.PlusOrMinusPlayerCash(50);
		StaminaManager.Instance.UseStamina(3);
		GameManager.PlayerExp = 350;
		Tick(1);
		// One frame after cash, stamina and experience change, four sound effects have been
		// broadcast; later frames add none.
		Assert.Equal(4, sounds.Count);
		Tick(5, 1f);
		Assert.Equal(4, sounds.Count);
		Assert.Equal("7", text("stamina"));
		// After five seconds the level reads Lv.3 and the experience bar 50/300.
		Assert.Equal("Lv.3", text("level"));
		Assert.Equal(50f / 300f, p1.GetChild(0).Find("exp").GetComponent<UIProgressBar>().value, 3);
		Tick(8, 1f);
		// The cash label needs more time than stamina and level before it matches the new balance.
		Assert.Equal(GameManager.PlayerCash.ToString(), text("cash"));
	}

	[Fact]
	public void RemindTargetPulsesAfterItsDelayForItsRoundsAndComboStartsHidden()
	{
		GameObject parent = new GameObject("parent");
		UIRemindTarget remind = Child(parent, "target").AddComponent<UISprite>().gameObject.AddComponent<UIRemindTarget>();
		remind.singleLoops = 1;
		remind.parentScaleFrom = Vector3.one * 2;
		UISprite combo = new GameObject("combo").AddComponent<UISprite>();
		combo.gameObject.AddComponent<TweenAlpha>();
		combo.gameObject.AddComponent<ComboController>();
		int pulses = 0;
		float last = 0f;
		for (int i = 0; i < 100; i++)
		{
			Tick(1, 0.05f);
			float alpha = remind.GetComponent<UISprite>().alpha;
			// A rise of more than 0.5 in the target sprite's alpha between frames counts as one
			// pulse.
			if (alpha > last + 0.5f)
				pulses++;
			last = alpha;
			// Over the first 16 frames (0.8 s) no pulse may appear: the delay comes first.
			if (i == 15)
				Assert.Equal(0, pulses);
		}
		// 100 frames of 0.05 s give 5 s, in which exactly three pulses occur.
		Assert.Equal(3, pulses);
		// ComboController leaves its sprite hidden and its tween disabled.
		Assert.Equal(0f, combo.alpha);
		Assert.False(combo.GetComponent<TweenAlpha>().enabled);
	}

	[Fact]
	public void CutSceneShowsLinesBySpeakerATapFinishesTypingAndPastTheLastItFinishes()
	{
		GameObject root = new GameObject("cut");
		TypewriterEffect[] typing = { Child(root, "playerSay").AddComponent<TypewriterEffect>(), Child(root, "npcSay").AddComponent<TypewriterEffect>() };
		UISprite player = Child(root, "player").AddComponent<UISprite>(), npc = Child(root, "npc").AddComponent<UISprite>();
		UILabel playerSay = typing[0].gameObject.AddComponent<UILabel>(), npcSay = typing[1].gameObject.AddComponent<UILabel>();
		PlayMakerFSM fsm = root.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Talk", new CutScene { idx = new FsmInt("idx"), Player = player, PlayerSay = playerSay, NPC = npc, NPCSay = npcSay });
		fsm.Fsm.AddState("Tap");
		fsm.Fsm.AddState("End");
		fsm.Fsm.AddTransition("Talk", "Next", "Tap");
		fsm.Fsm.AddTransition("Talk", "FINISHED", "End");
		fsm.Fsm.AddTransition("Tap", "Tap", "Talk");
		// Each comma-separated entry is index|key: index 0 speaks on the player side, index 2 on
		// the NPC side.
		GameManager.CurrentPlayingGameMap = new GameMapModel { ChatKeys = "0|lb-quit-game,2|msg-quit-game" };
		Tick(1, 0.01f);
		// After 0.01 s the typewriter has shown only the first character.
		Assert.Equal("Q", playerSay.text);
		Assert.Equal("Talking_Player", player.spriteName);
		fsm.SendEvent("Tap");
		// A tap during typing completes the line instead of advancing, so idx stays 0.
		Assert.Equal("Quit Game", playerSay.text);
		Assert.Equal(0, fsm.FsmVariables.GetFsmInt("idx").Value);
		fsm.SendEvent("Tap");
		// The next tap moves on to the NPC line.
		Assert.Equal("Talking_Allies_6", npc.spriteName);
		Tick(30, 0.1f);
		Assert.Equal("Do you really want to quit the game?", npcSay.text);
		fsm.SendEvent("Tap");
		// A tap past the last line finishes the action, and the FSM goes to End.
		Assert.Equal("End", fsm.ActiveStateName);

		GameManager.CurrentPlayingGameMap = new GameMapModel();
		fsm.enabled = false;
		fsm.enabled = true;
		// Re-enabling with an empty map leaves the FSM in End.
		Assert.Equal("End", fsm.ActiveStateName);
	}

	[Fact]
	public void SwipeSendsLeftOrRightPastTheThresholdInUIUnits()
	{
		GameObject root = new GameObject("root");
		UIRoot ui = root.AddComponent<UIRoot>();
		ui.manualHeight = 960;
		PlayMakerFSM fsm = Child(root, "swipe").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		// Drag distance is compared to 100 in UI units, scaled through the UIRoot: here 300 pixels
		// passes and 150 does not.
		fsm.Fsm.AddState("Swipe", new UISwipe { SwipeThreadHold = 100, OnSwipeLeft = new FsmEvent("L"), OnSwipeRight = new FsmEvent("R") });
		fsm.Fsm.AddState("Left");
		fsm.Fsm.AddState("Right");
		fsm.Fsm.AddGlobalTransition("Drag", "Swipe");
		fsm.Fsm.AddTransition("Swipe", "L", "Left");
		fsm.Fsm.AddTransition("Swipe", "R", "Right");
		Tick();
		Func<float, string> drag = x =>
		{
			// The action reads the horizontal totalDelta of the current touch; negative means
			// left.
			UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = new Vector2(x, 0) };
			fsm.SendEvent("Drag");
			return fsm.ActiveStateName;
		};
		Assert.Equal(new[] { "Left", "Right", "Swipe" }, new[] { drag(-300), drag(300), drag(150) });
		// The static touch is cleared so later code does not read this drag.
		UICamera.currentTouch = null;
	}

	[Fact]
	public void ImpactZoomsUpToMaxReturnsToOneAndShakesOnUnscaledTime()
	{
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		cam.orthographicSize = 1.08f;
		ImpactCamera impact = cam.gameObject.AddComponent<ImpactCamera>();
		impact.durationRestore = 100f;
		// Pausing the game shows that zoom and shake run on unscaled time.
		TimeManager.PauseGame();
		try
		{
			impact.Impact();
			Tick(3, 0.1f);
			// After 0.3 s the size has risen from 1.08 to the 1.1 maximum and the camera is shaken
			// off centre.
			Assert.Equal(1.1f, cam.orthographicSize, 3);
			Assert.NotEqual(Vector3.zero, cam.transform.localPosition);
			Tick(101, 1f);
			// After the 100 s restore period the size returns to 1, not the starting 1.08, and the
			// offset to zero.
			Assert.Equal(1f, cam.orthographicSize);
			Assert.Equal(Vector3.zero, cam.transform.localPosition);
		}
		finally
		{
			TimeManager.UnpauseGame();
		}
	}
}
