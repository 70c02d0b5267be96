/*
 * Stores TimeManager's frame delta into a float variable, once on entry or every frame when
 * everyFrame is set. affectByTimeManager is passed through to choose which delta is read.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Time)]
public class TimeManagerDeltaTime : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	[RequiredField]
	public FsmFloat storeValue;

	public FsmBool affectByTimeManager;

	public bool everyFrame;

	public override void Reset()
	{
		storeValue = null;
		affectByTimeManager = null;
		everyFrame = false;
	}

	public override void OnEnter()
	{
		DoGetTimeInfo();

		if (!everyFrame)
		{
			Finish();
		}
	}

	public override void OnUpdate()
	{
		DoGetTimeInfo();
	}

	void DoGetTimeInfo()
	{
		storeValue.Value = TimeManager.DeltaTime(affectByTimeManager.Value);
	}
}
