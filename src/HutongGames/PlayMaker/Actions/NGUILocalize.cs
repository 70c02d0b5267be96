/*
 * Assigns a new key to a UILocalize, sends it OnLocalize so it can apply the new key, then
 * finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	public class NGUILocalize : FsmStateAction
	{
		public UILocalize localize;
		public string key;

		public NGUILocalize()
		{
		}

		public override void OnEnter()
		{
			this.localize.key = this.key;
			this.localize.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
			base.Finish();
		}
	}
}
