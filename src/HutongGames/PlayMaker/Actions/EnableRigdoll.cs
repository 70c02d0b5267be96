/*
 * On entering its state, sets every active Rigidbody under the owner to kinematic, and every
 * Animator to enabled, exactly when enable is false, so one flag flips both together. It then
 * finishes at once, and with no owner target nothing changes.
 */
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
			GameObject target = base.Fsm.GetOwnerDefaultTarget(this.Owner);
			if (target != null)
			{
				Rigidbody[] rigidbodies = target.GetComponentsInChildren<Rigidbody>();
				int i = rigidbodies.Length;
				while (i > 0)
				{
					i--;
					rigidbodies[i].isKinematic = !this.enable.Value;
				}
				Animator[] animators = target.GetComponentsInChildren<Animator>();
				int j = animators.Length;
				while (j > 0)
				{
					j--;
					animators[j].enabled = !this.enable.Value;
				}
			}
			base.Finish();
		}
	}
}
