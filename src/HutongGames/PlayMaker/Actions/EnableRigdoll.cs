using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Enabling switches to ragdoll: rigidbodies become non-kinematic and animators stop; disabling
	/// reverses both.
	/// </summary>
	[ActionCategory(ActionCategory.Physics)]
	public class EnableRigdoll : FsmStateAction
	{
		public FsmOwnerDefault Owner;
		public FsmBool enable;

		public EnableRigdoll()
		{
		}

		public override void OnEnter()
		{
			GameObject safe = base.Fsm.GetOwnerDefaultTarget(this.Owner);
			if (safe != null)
			{
				Rigidbody[] component = safe.GetComponentsInChildren<Rigidbody>();
				int i = component.Length;
				while (i > 0)
				{
					i--;
					component[i].isKinematic = !this.enable.Value;
				}
				Animator[] component2 = safe.GetComponentsInChildren<Animator>();
				int j = component2.Length;
				while (j > 0)
				{
					j--;
					component2[j].enabled = !this.enable.Value;
				}
			}
			base.Finish();
		}
	}
}
