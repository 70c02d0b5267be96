/*
 * Applies a timed slow-down through TimeManager.SlowTime with the given scale, duration and
 * real-time flag, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagetSetTimeScaleForTime : FsmStateAction
{
	public FsmFloat timeScale;
	public FsmFloat duration;
	public bool realTime;
	
	public override void OnEnter()
	{	
		DoTimeScale();
		
		Finish();
	}
	
	void DoTimeScale()
	{
		TimeManager.SlowTime(timeScale.Value, duration.Value, realTime);
	}
}
