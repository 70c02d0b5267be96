// Stand-in for PlayMaker (HutongGames.PlayMaker): a state with its ordered actions and transitions.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	/// <summary>A state: its actions run in order while it is active; its transitions map event names to states.</summary>
	[Serializable]
	public class FsmState
	{
		private List<FsmTransition> transitions = new List<FsmTransition>();

		public FsmState(string name, FsmStateAction[] actions)
		{
			Name = name;
			Actions = actions ?? new FsmStateAction[0];
		}

		public string Name { get; private set; }

		public FsmStateAction[] Actions { get; private set; }

		/// <summary>The action being run, or the last one run while this state was active.</summary>
		[field: NonSerialized]
		public FsmStateAction ActiveAction { get; internal set; }

		/// <summary>How many of the actions got OnEnter since the state was entered (the ones that get OnExit).</summary>
		[field: NonSerialized]
		internal int Entered { get; set; }

		internal List<FsmTransition> Transitions
		{
			get { return transitions; }
		}
	}

	/// <summary>An event name and the state it leads to.</summary>
	[Serializable]
	public class FsmTransition
	{
		public FsmTransition(string eventName, string toState)
		{
			EventName = eventName;
			ToState = toState;
		}

		public string EventName { get; private set; }

		public string ToState { get; private set; }

		internal static string Find(List<FsmTransition> list, string eventName)
		{
			foreach (FsmTransition t in list)
			{
				if (t.EventName == eventName)
					return t.ToState;
			}
			return null;
		}
	}
}
