// Stand-in for PlayMaker (HutongGames.PlayMaker): the base of every state action.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// One step of a state. The FSM calls Awake once when it initialises, OnEnter when the state is
	/// entered, OnUpdate/OnLateUpdate every frame until the action calls Finish, and OnExit when the
	/// state is left. A new action runs Reset, so its fields hold their defaults until set.
	/// </summary>
	[Serializable]
	public abstract class FsmStateAction
	{
		[NonSerialized]
		private Fsm fsm;

		[NonSerialized]
		private FsmState state;

		[NonSerialized]
		internal bool finished;

		protected FsmStateAction()
		{
			Reset();
		}

		public Fsm Fsm
		{
			get { return fsm; }
		}

		public FsmState State
		{
			get { return state; }
		}

		/// <summary>The game object of the FSM's component.</summary>
		public GameObject Owner
		{
			get { return fsm != null ? fsm.GameObject : null; }
		}

		internal void Bind(Fsm fsm, FsmState state)
		{
			this.fsm = fsm;
			this.state = state;
		}

		public virtual void Reset()
		{
		}

		public virtual void Awake()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnLateUpdate()
		{
		}

		public virtual void OnExit()
		{
		}

		public virtual string ErrorCheck()
		{
			return string.Empty;
		}

		/// <summary>Marks the action done: it gets no more updates, and when every action of the state is done the state's FINISHED transition runs.</summary>
		public void Finish()
		{
			finished = true;
		}
	}
}
