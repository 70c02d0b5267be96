/*
 * Runs TimeManager's FSM actions in real FSM states and steps the engine clock with fixed real
 * deltas to check game-time scaling. Fsm builds an FSM whose first state A holds the given
 * actions; each test adds further states and transitions. Dispose undoes pauses, slow-downs and
 * scale so later tests start at 1, ticking once so the reset takes effect before the base cleanup.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 14: the TimeManager actions run in FSM states on the game clock.</summary>
public class TimeControlTests : GameTest
{
	/// <summary>A new FSM on its own object whose first state holds these actions.</summary>
	static PlayMakerFSM Fsm(string name, params FsmStateAction[] actions)
	{
		PlayMakerFSM fsm = new GameObject(name).AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("A", actions);
		return fsm;
	}

	static float Var(PlayMakerFSM fsm, string name)
	{
		return fsm.FsmVariables.GetFsmFloat(name).Value;
	}

	/// <summary>Leaves the clock as a fresh start has it.</summary>
	public override void Dispose()
	{
		TimeManager.UnpauseGame();
		TimeManager.UnpauseTime();
		TimeManager.ForceStopTimeScale();
		TimeManager.SetTimeScale(1f);
		Engine.Tick(0.1f);
		base.Dispose();
	}

	[Fact]
	public void TaggedSlowDownStretchesTheWaitUntilItsOwnerStopsIt()
	{
		PlayMakerFSM fsm = Fsm("slow",
			new TimeManagerStartSlowTimeWithTag { timeScale = 0.5f, duration = float.MaxValue },
			new TimeManagetGetTimeScale { store = new FsmFloat("scale") });
		fsm.Fsm.AddState("Wait", new TimeManagerWait { time = 1f, finishEvent = new FsmEvent("DONE"), affectByTimeManager = true });
		fsm.Fsm.AddState("Stop", new TimeManagerStopSlowTimeWithTag(), new TimeManagetGetTimeScale { store = new FsmFloat("after") });
		fsm.Fsm.AddTransition("A", "FINISHED", "Wait");
		fsm.Fsm.AddTransition("Wait", "DONE", "Stop");

		// At 0.5 the one-second game wait needs 2 real seconds: after 1.2 s it is still waiting,
		// after 2.2 s it has fired.
		Tick(12, 0.1f);
		Assert.Equal(0.5f, Var(fsm, "scale"));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("Wait", fsm.ActiveStateName);
		Tick(10, 0.1f);
		Assert.Equal("Stop", fsm.ActiveStateName);
		// Stopping with the owner's tag restores 1 for both TimeManager and Time.timeScale.
		Assert.Equal(1f, Var(fsm, "after"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DeltaTimeReadsTheGameOrRealClockOnceOrEveryFrame()
	{
		PlayMakerFSM fsm = Fsm("dt",
			new TimeManagetSetTimeScale { timeScale = 0.25f },
			new TimeManagerDeltaTime { storeValue = new FsmFloat("game"), affectByTimeManager = true, everyFrame = true },
			new TimeManagerDeltaTime { storeValue = new FsmFloat("real"), affectByTimeManager = false, everyFrame = true },
			new TimeManagerDeltaTime { storeValue = new FsmFloat("once"), affectByTimeManager = false });
		// The once-only read is taken on enter, so it holds the 0.1 s frame.
		Tick(1, 0.1f);
		Assert.Equal(0.1f, Var(fsm, "once"));
		Tick(1, 0.2f);
		// The next 0.2 s frame: game time is 0.2 × 0.25 = 0.05, real time 0.2, and the once value
		// keeps 0.1.
		Assert.Equal(0.05f, Var(fsm, "game"), 4);
		Assert.Equal(0.2f, Var(fsm, "real"), 4);
		Assert.Equal(0.1f, Var(fsm, "once"));
	}

	[Fact]
	public void PauseStopsTheGameClockButARealTimeWaitStillEnds()
	{
		PlayMakerFSM fsm = Fsm("pause", new TimeManagerPause { pause = true },
			new TimeManagerWait { time = 0.5f, finishEvent = new FsmEvent("GO") });
		fsm.Fsm.AddState("Unpaused", new TimeManagerPause { pause = false });
		fsm.Fsm.AddTransition("A", "GO", "Unpaused");
		// This wait is not affected by the time manager, so it ends despite the pause: 0.5 s
		// passes within the six 0.1 s frames.
		Tick(1, 0.1f);
		Assert.Equal(0f, TimeManager.TimeScale);
		Assert.Equal(0f, Time.timeScale);
		Tick(5, 0.1f);
		Assert.Equal("Unpaused", fsm.ActiveStateName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ZeroWaitFiresAtOnceAndAnotherOwnersStopLeavesTheSlowDown()
	{
		PlayMakerFSM a = Fsm("a", new TimeManagerStartSlowTimeWithTag { timeScale = 0.2f, duration = float.MaxValue },
			new TimeManagerWait { time = 0f, finishEvent = new FsmEvent("NOW") });
		a.Fsm.AddState("Now");
		a.Fsm.AddTransition("A", "NOW", "Now");
		// b's stop carries b's own tag, so a's slow-down stays at 0.2; only the forced clear
		// resets it.
		Fsm("b", new TimeManagerStopSlowTimeWithTag());
		Tick(1, 0.1f);
		// A zero wait sends its event on enter, in the same frame.
		Assert.Equal("Now", a.ActiveStateName);
		Assert.Equal(0.2f, TimeManager.TimeScale);

		Fsm("clear", new TimeManagerForceClearSlowMode());
		Tick(1, 0.1f);
		Assert.Equal(1f, TimeManager.TimeScale);
	}

	[Fact]
	public void ScaleForATimeIsRestoredAfterGameOrRealSeconds()
	{
		Fsm("real", new TimeManagetSetTimeScaleForTime { timeScale = 0.5f, duration = 1f, realTime = true });
		// Real time: still 0.5 after 0.6 s, restored after 1.2 s.
		Tick(6, 0.1f);
		Assert.Equal(0.5f, Time.timeScale);
		Tick(6, 0.1f);
		Assert.Equal(1f, Time.timeScale);

		Fsm("game", new TimeManagetSetTimeScaleForTime { timeScale = 0.5f, duration = 1f });
		// Game time at 0.5 makes 1 s take 2 real seconds: still 0.5 after 1.5 s, restored after
		// 2.3 s.
		Tick(15, 0.1f);
		Assert.Equal(0.5f, Time.timeScale);
		Tick(8, 0.1f);
		Assert.Equal(1f, Time.timeScale);
	}
}
