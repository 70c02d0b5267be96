/*
 * Works like NGUIAlpha but takes a UIRect reference directly: AlphaOnEnter applies on enter and
 * AlphaOnExit on exit.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI")]
	public class NGUIRectAlpha : FsmStateAction
	{
		[RequiredField]
		public UIRect Rect;
		public FsmFloat duration;
		public FsmFloat AlphaOnEnter;
		public FsmFloat AlphaOnExit;

		public NGUIRectAlpha()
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

		private void ChangeAlpha(FsmFloat alpha)
		{
			if (!this.Rect)
			{
				return;
			}
			if (alpha.IsNone)
			{
				return;
			}
			// A None duration sets alpha at once; otherwise TweenAlpha animates the Rect's
			// GameObject over duration seconds.
			if (this.duration.IsNone)
			{
				this.Rect.alpha = alpha.Value;
			}
			else
			{
				TweenAlpha.Begin(this.Rect.gameObject, this.duration.Value, alpha.Value);
			}
		}
	}
}
