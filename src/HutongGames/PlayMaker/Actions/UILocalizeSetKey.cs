using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// The directly assigned UILocalize takes precedence over the owner object.
	/// </summary>
	[ActionCategory("NGUI")]
	public class UILocalizeSetKey : FsmStateAction
	{
		public FsmOwnerDefault localizeObject;
		public UILocalize localize;
		public FsmString key;

		public UILocalizeSetKey()
		{
		}

		public override void OnEnter()
		{
			UILocalize uILocalize = null;
			if (this.localize == null)
			{
				uILocalize = base.Fsm.GetOwnerDefaultTarget(this.localizeObject).GetComponent<UILocalize>();
			}
			else
			{
				uILocalize = this.localize;
			}
			if (uILocalize != null)
			{
				uILocalize.key = this.key.Value;
				// Toggling enabled makes UILocalize reapply the new key right away.
				uILocalize.enabled = false;
				uILocalize.enabled = true;
			}
			base.Finish();
		}
	}
}
