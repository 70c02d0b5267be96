/*
 * Stops the TimeManager slow-time effect tagged with this action's owner object, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerStopSlowTimeWithTag : FsmStateAction
{
	public override void OnEnter ()
	{
		TimeManager.StopSlowTimeWithTag(Owner);

		Finish ();
	}
}
