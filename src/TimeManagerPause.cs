/*
 * Pauses TimeManager time when pause is true and unpauses it otherwise, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerPause : FsmStateAction
{
	public FsmBool pause = false;

	public override void OnEnter ()
	{
		if (pause.Value)
		{
			TimeManager.PauseTime();
		}
		else
		{
			TimeManager.UnpauseTime();
		}

		Finish ();
	}
}
