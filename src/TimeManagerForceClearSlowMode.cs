/*
 * Forces TimeManager to stop its time-scale change, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerForceClearSlowMode : FsmStateAction
{
	public override void OnEnter ()
	{
		TimeManager.ForceStopTimeScale();

		Finish ();
	}
}
