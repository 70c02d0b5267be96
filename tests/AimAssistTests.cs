/*
 * Drives a PlayerRig carrying one rifle through the HUD auto tracking button, the camera lock and
 * the TrackingAliveMonster PlayMaker action, ticking the engine frame by frame. The tests check
 * camera angles, time scale, HUD state and retargeting. Each test builds its own button with
 * Button and places monsters at depth 10 with Monster. Near then reads the camera's (pitch, yaw),
 * and the expected angles are worked out from those positions.
 */
using com.lanbenex.ufps;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

/// <summary>Job 12: the camera lock, auto tracking and the tracking action.</summary>
public class AimAssistTests : GameTest
{
	PlayerRig rig;
	GameObject cross;
	/// <summary>
	/// The button's only control widget; its alpha shows whether tracking has hidden the controls.
	/// </summary>
	UIWidget control;

	public AimAssistTests()
	{
		rig = new PlayerRig(new[] { "1Rifle" }, "zhuqiang03");
		cross = new GameObject("Crosshair");
	}

	/// <summary>The level's manager and the HUD's auto tracking button (built as the scene holds it).</summary>
	AutoTrackingAliveMonster Button(float duration = 5f, float cooldown = 30f)
	{
		// The crosshair gets a ParticleSystem child so the first test can check that it plays
		// while tracking runs.
		Child(cross, "Fx").AddComponent<ParticleSystem>();
		rig.Handler.autoTrackingCrosshair = cross;
		new GameObject("GamingManager").AddComponent<GamingManager>();
		GameObject go = new GameObject("AutoTrack");
		// The object stays inactive while every reference below is set and is activated last, so
		// whatever runs on activation sees them all.
		go.SetActive(false);
		var button = go.AddComponent<AutoTrackingAliveMonster>();
		foreach (string f in new[] { "goCooldown", "goProcess", "icon", "iconCooldown", "iconProcess" })
			PlayerRig.Set(button, f, Child(go, f));
		button.spProcess = Child(go, "Process").AddComponent<UISprite>();
		PlayerRig.Set(button, "spCooldown", Child(go, "Cooldown").AddComponent<UISprite>());
		control = Child(go, "Fire").AddComponent<UIWidget>();
		button.controls = new UIRect[] { control };
		// Monsters of the Hostage type are skipped, which the first test relies on when it places
		// a hostage.
		button.exclude = new[] { GamingManager.SpecialNameType.Hostage };
		button.duration = duration;
		button.cooldownTime = cooldown;
		go.SetActive(true);
		return button;
	}

	/// <summary>
	/// Places a monster root at (x, 0, 10) with a Chest child one unit above it; the aim angles in
	/// these tests are worked out from these points.
	/// </summary>
	static MonsterInfo Monster(float x, string model = "Zombie")
	{
		GameObject go = new GameObject(model);
		go.transform.position = new Vector3(x, 0, 10);
		Child(go, "Chest").transform.localPosition = Vector3.up;
		var monster = go.AddComponent<MonsterInfo>();
		monster.MonsterProp = new MonsterProps { Model = model, HP = "100" };
		monster.autoTrackPrefab = new GameObject("Mark").transform;
		return monster;
	}

	/// <summary>The camera's (pitch, yaw) within 0.1 degree.</summary>
	static void Near(float pitch, float yaw, Vector2 angle)
	{
		Assert.InRange(angle.x, pitch - 0.1f, pitch + 0.1f);
		Assert.InRange(angle.y, yaw - 0.1f, yaw + 0.1f);
	}

	[Fact]
	public void AutoTrackingSlowsTimeLocksOnlyAVisibleMonsterThenEndsAndCoolsDown()
	{
		AutoTrackingAliveMonster button = Button(1f);
		new GameObject("HUDRoot").AddComponent<HUDRoot>();
		// This hostage at x = -10 is excluded by the button, so it must never be locked.
		Monster(-10, "Hostage");
		// The box has local centre (-5, 0, -5) and size 3, so in the world it covers 3.5..6.5 in x
		// and z and -1.5..1.5 in y. The line from the origin to this monster's chest at (10, 1,
		// 10) passes (5, 0.5, 5), inside the box, so the monster is hidden and nothing may be
		// locked yet.
		BoxCollider wall = Monster(10).gameObject.AddComponent<BoxCollider>();
		wall.center = new Vector3(-5, 0, -5);
		wall.size = new Vector3(3, 3, 3);
		Tick();
		button.SendMessage("OnClick");
		Tick(10);
		Assert.False(rig.Lock.IsLock);
		// A monster straight ahead at (0, 0, 10) is both in view and allowed.
		Monster(0);
		Tick(20);
		Assert.True(button.IsRunning && rig.Lock.IsLock);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0f, control.alpha);
		Assert.True(cross.activeSelf && cross.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(NGUITouchLook.CanControlLook);
		// Yaw 0 is straight ahead, and -11.31 is atan(2/10) in degrees: a point 2 units up at
		// depth 10, the same height the second-argument lock aims at in the lock test.
		Near(-11.31f, 0, rig.Camera.Angle);
		// With a 1 s duration the process fill is about half by now, compared to one decimal
		// place.
		Assert.Equal(0.5f, button.spProcess.fillAmount, 1);
		Assert.Equal(1, HUDRoot.go.childCount);
		// These ticks run past the duration, so tracking ends, the crosshair and marker go, time
		// returns to normal and the controls show again.
		Tick(31);
		Assert.False(button.IsRunning || cross.activeSelf);
		Assert.Equal(0, HUDRoot.go.childCount);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, control.alpha);
		// The 30 s cooldown has just begun, so a second click does not restart tracking.
		button.SendMessage("OnClick");
		Assert.False(button.IsRunning);
		AssertRanClean();
	}

	[Fact]
	public void AutoTrackingRetargetsAfterAShotAndItsIntervalOrALostLock()
	{
		AutoTrackingAliveMonster button = Button();
		Monster(-10);
		Monster(10);
		rig.Ammo.StartRounds = 0;
		rig.Ammo.StartClips = 1;
		rig.Handler.StartWeapon = 1;
		Tick();
		button.SendMessage("OnClick");
		Tick(20);
		// The sign of the yaw tells which of the monsters at x = -10 and x = 10 is locked.
		float side = Mathf.Sign(rig.Camera.Angle.y);
		Tick(40);
		Assert.Equal(side, Mathf.Sign(rig.Camera.Angle.y));
		// After OnFire, weapon 1 reports 32, the zhuqiang03 magazine size asserted in
		// ArsenalTests. After the interval the lock moves to the monster on the other side.
		button.OnFire();
		Assert.Equal(32, rig.Player.SpecifiedWeaponAmmoCount.Send(1));
		Tick(60);
		Assert.Equal(-side, Mathf.Sign(rig.Camera.Angle.y));
		// While tracking runs, a lost lock is taken up again within ten ticks.
		rig.Lock.Unlock();
		Tick(10);
		Assert.True(rig.Lock.IsLock);
	}

	[Fact]
	public void AutoTrackingPausesWhileDeadAndInGuideLevelTwoEndsWhenNoMonsterIsLeft()
	{
		// The 0.1 s cooldown lets the button be clicked again later in this test.
		AutoTrackingAliveMonster button = Button(1f, 0.1f);
		MonsterInfo monster = Monster(0);
		Tick();
		button.SendMessage("OnClick");
		Tick(30);
		// While the player is dead, tracking pauses: slow motion is undone but the fill stays at
		// half, and OnRevive resumes both.
		rig.Player.Dead.Start();
		Tick(60);
		Assert.False(button.IsRunning);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.5f, button.spProcess.fillAmount, 1);
		button.OnRevive();
		Assert.True(button.IsRunning);
		Assert.Equal(0.5f, Time.timeScale);
		Tick(40);
		Assert.False(button.IsRunning);

		// In guide mode on chapter 1 with unlock index 2, tracking outlasts its 1 s duration and
		// stops only once its only monster is dead.
		GameManager.IsGuiding = true;
		GameManager.CurrentPlayingGameMap = new GameMapModel { Infinity = MapMode.Chapter, Chapter = "Chapter1", UnLockIndex = 2 };
		button.SendMessage("OnClick");
		Tick(90);
		Assert.True(button.IsRunning);
		monster.TakeDamage(100);
		Tick();
		Assert.False(button.IsRunning);
	}

	[Fact]
	public void LockTurnsTowardChestOrHeadFasterWhileTrackingWhileAliveAndLookingDropsIt()
	{
		AutoTrackingAliveMonster button = Button();
		// A time scale of 1 keeps tracking from slowing time, so the turn rates compare tick for
		// tick.
		button.timeScale = 1f;
		MonsterInfo monster = Monster(10);
		rig.Lock.Lock(monster);
		Tick(60);
		// Monster(10) stands at (10, 0, 10): yaw 45 is atan(10/10), and pitch -4.04 is
		// atan(1/14.14), the chest 1 unit up over the horizontal distance sqrt(200).
		Near(-4.04f, 45, rig.Camera.Angle);
		rig.Lock.Lock(monster, true);
		Tick(60);
		// The second-argument lock aims 2 units up: atan(2/14.14) is 8.05 degrees.
		Near(-8.05f, 45, rig.Camera.Angle);

		rig.Player.gameObject.AddComponent<FPSInputMobile>();
		Tick();
		// With mobile input, a 40-pixel mouse move counts as looking and drops the lock.
		Input.mousePosition = new Vector3(40, 0, 0);
		Tick(2);
		Assert.False(rig.Lock.IsLock);

		rig.Lock.Lock(monster, true);
		rig.Camera.Angle = Vector2.zero;
		Tick();
		// Measures one tick's turn under a plain lock, then the same turn from zero with tracking
		// on, which must go more than 1.5 times as far.
		float plain = rig.Camera.Angle.y;
		rig.Camera.Angle = Vector2.zero;
		button.SendMessage("OnClick");
		Tick();
		Assert.True(rig.Camera.Angle.y > 1.5f * plain);

		// A dead monster pulls the camera nowhere, so the angle stays at zero.
		monster.TakeDamage(100);
		rig.Camera.Angle = Vector2.zero;
		Tick(5);
		Assert.Equal(Vector2.zero, rig.Camera.Angle);
	}

	[Fact]
	public void TrackingActionLocksTheMonsterNearestTheViewAndUnlocksOnSecondUse()
	{
		Button();
		// Monster(-2) is atan(2/10) = 11.31 degrees off straight ahead, against about 31 degrees
		// for Monster(6), so it is the one nearest the view.
		Monster(6);
		Monster(-2);
		PlayMakerFSM fsm = new GameObject("Controls").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		fsm.Fsm.AddState("Track", new TrackingAliveMonster { Player = rig.Player.gameObject });
		fsm.Fsm.AddGlobalTransition("TRACK", "Track");
		fsm.Fsm.AddTransition("Track", "FINISHED", "Idle");
		Tick();
		fsm.SendEvent("TRACK");
		Tick(60);
		Assert.True(rig.Lock.IsLock);
		Assert.False(NGUITouchLook.CanControlLook);
		// Pitch -5.6 is atan(1/10.2), the chest 1 unit up over sqrt(2*2 + 10*10) ≈ 10.2; yaw
		// -11.31 turns toward x = -2.
		Near(-5.6f, -11.31f, rig.Camera.Angle);
		// A second TRACK while locked unlocks, gives look control back and finishes to Idle.
		fsm.SendEvent("TRACK");
		Assert.False(rig.Lock.IsLock);
		Assert.True(NGUITouchLook.CanControlLook);
		Assert.Equal("Idle", fsm.ActiveStateName);
	}
}
