/*
 * Base for actions that send a Messenger event. OnEnter broadcasts once through DoMessenger, and
 * finishes unless everyFrame or a positive everySeconds keeps the action running for repeats in
 * OnUpdate.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public abstract class MessengerPlayMakerBase : FsmStateAction
	{
		[RequiredField]
		public FsmString messengerEvent;
		public bool everyFrame;
		public float everySeconds;
		private float time;

		protected MessengerPlayMakerBase()
		{
        }
        
		public abstract void DoMessenger();

		public override void OnEnter()
		{
			this.time = Time.time;
			// When messengerEvent is None nothing is broadcast, but the finish rule below still
			// applies.
			if (this.messengerEvent.IsNone)
			{
				NGUIDebug.Log(new object[]
				{
					"Messenger error!"
				});
			}
			else
			{
				this.DoMessenger();
			}
			if (!this.everyFrame && this.everySeconds <= 0f)
			{
				base.Finish();
			}
		}

		public override void OnUpdate()
		{
			// everyFrame takes precedence; everySeconds is ignored when both are set.
			if (this.everyFrame)
			{
				this.DoMessenger();
			}
			else
			{
				// time is set on enter, so the first timed repeat fires everySeconds after the
				// broadcast on enter.
				if (this.everySeconds > 0f && Time.time - this.time > this.everySeconds)
				{
					this.time = Time.time;
					this.DoMessenger();
				}
			}
		}
	}
}
