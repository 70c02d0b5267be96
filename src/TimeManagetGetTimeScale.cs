/*
 * Copies TimeManager.TimeScale into the store variable once on entry, or every frame while
 * everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagetGetTimeScale : FsmStateAction
{
	public FsmFloat store;
	public bool everyFrame;

	public override void OnEnter ()
	{
		DoTimeScale();
		
		if (!everyFrame)
		{
			Finish();
		}
	}
	
	public override void OnUpdate()
	{
		DoTimeScale();
	}

	void DoTimeScale()
	{
		store.Value = TimeManager.TimeScale;
	}
}
