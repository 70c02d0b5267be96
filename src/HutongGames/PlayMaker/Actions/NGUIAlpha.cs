/*
 * Sets the alpha of the NGUI UIRect on the target GameObject to AlphaOnEnter when the state starts
 * and to AlphaOnExit when it ends, finishing at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	public class NGUIAlpha : FsmStateAction
	{
		[RequiredField]
		public FsmGameObject target;
		public FsmFloat duration;
		public FsmFloat AlphaOnEnter;
		public FsmFloat AlphaOnExit;

		public NGUIAlpha()
		{
		}

		public override void OnEnter()
		{
			this.ChangeAlpha(this.AlphaOnEnter);
			base.Finish();
		}

		public override void OnExit()
		{
			this.ChangeAlpha(this.AlphaOnExit);
		}

		/// <summary>
		/// Returns without change when the target, the alpha or the UIRect is missing; a set
		/// duration tweens through TweenAlpha instead of setting alpha directly.
		/// </summary>
		private void ChangeAlpha(FsmFloat alpha)
		{
			if (this.target.IsNone)
			{
				return;
			}
			if (alpha.IsNone)
			{
				return;
			}
			if (!this.target.Value)
			{
				return;
			}
			UIRect component = this.target.Value.GetComponent<UIRect>();
			if (!component)
			{
				return;
			}
			if (this.duration.IsNone)
			{
				component.alpha = alpha.Value;
			}
			else
			{
				TweenAlpha.Begin(this.target.Value, this.duration.Value, alpha.Value);
			}
		}
	}
}
