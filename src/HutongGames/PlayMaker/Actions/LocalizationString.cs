/*
 * Looks up key in the NGUI Localization table on enter and writes the text to result; when key is
 * None, result is left unchanged.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	public class LocalizationString : FsmStateAction
	{
		public FsmString key;
		public FsmString result;

		public LocalizationString()
		{
		}

		public override void OnEnter()
		{
			if (!this.key.IsNone)
			{
				this.result.Value = Localization.Get(this.key.Value);
			}
			base.Finish();
		}
	}
}
