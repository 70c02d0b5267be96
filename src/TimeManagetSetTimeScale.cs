/*
 * Sets TimeManager's time scale from the timeScale variable on entry, and repeats it each frame
 * when everyFrame is true.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Time)]
public class TimeManagetSetTimeScale : FsmStateAction
{
	public FsmFloat timeScale;
	public bool everyFrame;
	
	public override void OnEnter()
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
		TimeManager.SetTimeScale(timeScale.Value);
	}
}
