/*
 * Waits the given time, summing TimeManager deltas on each update, then finishes and sends
 * finishEvent. A time of zero or less ends at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerWait : FsmStateAction
{
	[RequiredField]
	public FsmFloat time;
	public FsmEvent finishEvent;
	public FsmBool affectByTimeManager;

	private float startTime;
	private float timer;

	public override void Reset() {
		time = 1f;
		finishEvent = null;
		affectByTimeManager = null;
	}

	public override void OnEnter ()
	{
		if (time.Value <= 0)
		{
			Fsm.Event(finishEvent);
			Finish();
			return;
		}

		startTime = FsmTime.RealtimeSinceStartup;
		timer = 0f;
	}

	public override void OnUpdate ()
	{
		// Whether the delta follows TimeManager depends on affectByTimeManager.
		timer += TimeManager.DeltaTime(affectByTimeManager.Value);
		if (timer >= time.Value) {
			Finish ();

			if (finishEvent != null)
			{
				Fsm.Event (finishEvent);
			}
		}
	}
}
