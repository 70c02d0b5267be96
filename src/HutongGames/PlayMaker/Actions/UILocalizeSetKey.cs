/*
 * Sets a new key on a UILocalize, taken from the localize field or else from the owner-default
 * GameObject. It then toggles enabled off and on so Unity runs the component's disable and enable
 * callbacks again with the new key.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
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
			UILocalize target = null;
			if (this.localize == null)
			{
				target = base.Fsm.GetOwnerDefaultTarget(this.localizeObject).GetComponent<UILocalize>();
			}
			else
			{
				target = this.localize;
			}
			if (target != null)
			{
				target.key = this.key.Value;
				target.enabled = false;
				target.enabled = true;
			}
			base.Finish();
		}
	}
}
