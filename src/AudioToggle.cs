/*
 * Mutes the audio controller when the toggle is false, unmutes it when true, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("UI")]
public class AudioToggle : FsmStateAction
{
	public FsmBool toggle;
	
	public override void OnEnter ()
	{
		AudioController.Mute = !toggle.Value;
		
		Finish ();
	}
}
