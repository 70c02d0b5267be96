/*
 * Switches the active language to the name of the current FSM state, refreshes the about button
 * and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("UI")]
public class LocalizationSelection : FsmStateAction
{	
	public override void OnEnter()
	{
		Localization.language = base.State.Name;
		AboutButtonController.ChangeAboutBtn();

		Finish();
	}
}
