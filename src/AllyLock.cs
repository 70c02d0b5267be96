/*
 * Shows the listed objects only when the current level allows allies and hides them otherwise. It
 * also clears the hard-guiding mission ID before finishing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory("UI")]
public class AllyLock : FsmStateAction
{
	public GameObject[] gos;

	public override void OnEnter ()
	{
		for (int i = 0; i < gos.Length; i++) {
			gos[i].SetActive(!GameManager.IsNoAllyLevel);
		}
        GameManager.MissionIsHardGuidingID = null;
		Finish ();
	}
}
