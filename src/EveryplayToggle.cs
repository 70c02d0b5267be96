/*
 * Copies the toggle value into GameManager.EnableEveryplay and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("UI")]
public class EveryplayToggle : FsmStateAction
{
	public FsmBool toggle;
	
	public override void OnEnter ()
	{
		GameManager.EnableEveryplay = toggle.Value;
		
		Finish ();
	}
}
