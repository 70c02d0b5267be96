/*
 * Starts a TimeManager slow-time effect tagged with the owner object, using the given scale,
 * duration and real-time flag.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerStartSlowTimeWithTag : FsmStateAction
{
	public FsmFloat timeScale;
	public FsmFloat duration;
	public bool realTime;

	public override void OnEnter ()
	{
		TimeManager.StartSlowTimeWithTag(Owner, timeScale.Value, duration.Value, realTime);

		Finish ();
	}
}
