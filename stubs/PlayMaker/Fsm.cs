// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A state machine: named states with ordered actions and event transitions, global transitions,
	/// a start state and its variables. Its PlayMakerFSM component starts it (entering the start
	/// state), runs the active state's actions every frame and stops it when disabled. An event sent
	/// while an action runs is taken once that action returns: the rest of the state's actions are
	/// skipped, the state's actions get OnExit and the next state is entered.
	/// </summary>
	[Serializable]
	public class Fsm
	{
		public const string FinishedEvent = "FINISHED";

		private const int MaxTransitionsPerCall = 1000;

		private List<FsmState> states = new List<FsmState>();

		private List<FsmTransition> globalTransitions = new List<FsmTransition>();

		private FsmVariables variables = new FsmVariables();

		/// <summary>
		/// What each FSM holds while it runs, kept outside the FSM's fields: a copy made by
		/// Instantiate has no entry yet, so it starts afresh.
		/// </summary>
		private static readonly ConditionalWeakTable<Fsm, Runtime> runtimes = new ConditionalWeakTable<Fsm, Runtime>();

		private sealed class Runtime
		{
			public PlayMakerFSM owner;
			public FsmState activeState, pending;
			public bool started, running, busy;
			public HashSet<FsmStateAction> awoken = new HashSet<FsmStateAction>();
		}

		private Runtime R
		{
			get { return runtimes.GetValue(this, f => new Runtime()); }
		}

		public Fsm()
		{
			Name = "FSM";
		}

		public string Name { get; set; }

		/// <summary>The state entered on start; the first state added when not set.</summary>
		public string StartState { get; set; }

		public FsmVariables Variables
		{
			get { return variables; }
		}

		public FsmState ActiveState
		{
			get { return R.activeState; }
		}

		public string ActiveStateName
		{
			get { return R.activeState != null ? R.activeState.Name : string.Empty; }
		}

		/// <summary>The game object of the FSM's component.</summary>
		public GameObject GameObject
		{
			get { return R.owner != null ? R.owner.gameObject : null; }
		}

		internal bool Started
		{
			get { return R.started; }
		}

		/// <summary>Adds a state holding these actions, run in this order.</summary>
		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			FsmState state = new FsmState(name, actions);
			states.Add(state);
			return state;
		}

		/// <summary>Adds to state fromState: the event eventName leads to state toState.</summary>
		public void AddTransition(string fromState, string eventName, string toState)
		{
			FsmState state = GetState(fromState);
			if (state == null)
				throw new ArgumentException("No state named " + fromState);
			state.Transitions.Add(new FsmTransition(eventName, toState));
		}

		/// <summary>Adds a transition taken from whichever state is active.</summary>
		public void AddGlobalTransition(string eventName, string toState)
		{
			globalTransitions.Add(new FsmTransition(eventName, toState));
		}

		public FsmState GetState(string name)
		{
			foreach (FsmState s in states)
			{
				if (s.Name == name)
					return s;
			}
			return null;
		}

		/// <summary>This FSM's variable of that name, else the global one, else a new one of this FSM.</summary>
		public FsmFloat GetFsmFloat(string varName)
		{
			return (FsmFloat)Resolve(new FsmFloat(varName));
		}

		/// <summary>The owner: UseOwner is the only option.</summary>
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			return GameObject;
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
				Event(fsmEvent.Name);
		}

		/// <summary>Runs the active state's transition for that event, else the global one; ignored when there is none or the FSM is not running.</summary>
		public void Event(string fsmEventName)
		{
			if (!EnsureRunning() || R.activeState == null)
				return;
			FsmState to = FindTarget(R.activeState, fsmEventName);
			if (to == null)
				return;
			if (R.pending == null)
				R.pending = to;
			Drain();
		}

		/// <summary>Sends the event to every FSM on the owner's game object and its children (the one target the game sets).</summary>
		public void Event(FsmEventTarget eventTarget, string fsmEventName)
		{
			GameObject go = GetOwnerDefaultTarget(eventTarget.gameObject);
			foreach (PlayMakerFSM fsm in PlayMakerFSM.On(go, true))
				fsm.SendEvent(fsmEventName);
		}

		/// <summary>Sends the event to the FSMs named fsmName on that game object (every FSM there when the name is empty).</summary>
		public void SendEventToFsmOnGameObject(GameObject gameObject, string fsmName, string fsmEventName)
		{
			foreach (PlayMakerFSM fsm in PlayMakerFSM.On(gameObject, false))
			{
				if (string.IsNullOrEmpty(fsmName) || fsm.FsmName == fsmName)
					fsm.SendEvent(fsmEventName);
			}
		}

		/// <summary>Ties the FSM to its component and wakes its actions.</summary>
		internal void Init(PlayMakerFSM component)
		{
			R.owner = component;
			BindActions();
		}

		/// <summary>Enters the start state (again, after a stop).</summary>
		internal void Start()
		{
			if (R.running || R.owner == null)
				return;
			BindActions();
			R.started = R.running = true;
			R.pending = GetState(StartState) ?? (states.Count > 0 ? states[0] : null);
			Drain();
		}

		/// <summary>Leaves the active state (its actions get OnExit) and stops.</summary>
		internal void Stop()
		{
			if (!R.running)
				return;
			R.running = false;
			R.pending = null;
			FsmState from = R.activeState;
			R.activeState = null;
			Exit(from);
		}

		/// <summary>One frame: OnUpdate (or OnLateUpdate) of the active state's unfinished actions, then FINISHED when all are done.</summary>
		internal void Update(bool late)
		{
			FsmState state = R.activeState;
			if (!R.running || state == null || R.busy)
				return;
			R.busy = true;
			try
			{
				foreach (FsmStateAction a in state.Actions)
				{
					if (a.finished)
						continue;
					state.ActiveAction = a;
					if (late)
						a.OnLateUpdate();
					else
						a.OnUpdate();
					if (R.pending != null || R.activeState != state)
						break;
				}
				CheckFinished(state);
			}
			finally
			{
				R.busy = false;
			}
			Drain();
		}

		/// <summary>Starts an FSM that is enabled and active but has not had its Start yet, so an early event is not lost.</summary>
		private bool EnsureRunning()
		{
			if (R.running)
				return true;
			if (R.started || R.owner == null || !R.owner.enabled || !R.owner.gameObject.activeInHierarchy)
				return false;
			Start();
			return R.running;
		}

		/// <summary>Takes the pending transitions, unless a caller further up is already doing so.</summary>
		private void Drain()
		{
			if (R.busy)
				return;
			R.busy = true;
			try
			{
				for (int n = 0; R.pending != null && R.running; n++)
				{
					if (n == MaxTransitionsPerCall)
					{
						Debug.LogError("FSM " + Name + ": too many transitions in one call, stopped at " + R.pending.Name);
						break;
					}
					FsmState to = R.pending;
					R.pending = null;
					Switch(to);
				}
			}
			finally
			{
				R.pending = null;
				R.busy = false;
			}
		}

		private void Switch(FsmState to)
		{
			Exit(R.activeState);
			R.pending = null;
			if (!R.running)
				return;
			R.activeState = to;
			to.Entered = 0;
			foreach (FsmStateAction a in to.Actions)
				a.finished = false;
			foreach (FsmStateAction a in to.Actions)
			{
				to.ActiveAction = a;
				to.Entered++;
				a.OnEnter();
				if (R.pending != null || R.activeState != to)
					return;
			}
			CheckFinished(to);
		}

		/// <summary>OnExit of the state's actions that were entered.</summary>
		private static void Exit(FsmState state)
		{
			if (state == null)
				return;
			int entered = state.Entered;
			state.Entered = 0;
			for (int i = 0; i < entered; i++)
			{
				state.ActiveAction = state.Actions[i];
				state.Actions[i].OnExit();
			}
		}

		private void CheckFinished(FsmState state)
		{
			if (R.pending != null || R.activeState != state)
				return;
			foreach (FsmStateAction a in state.Actions)
			{
				if (!a.finished)
					return;
			}
			R.pending = FindTarget(state, FinishedEvent);
		}

		private FsmState FindTarget(FsmState from, string eventName)
		{
			string name = FsmTransition.Find(from.Transitions, eventName) ?? FsmTransition.Find(globalTransitions, eventName);
			if (name == null)
				return null;
			FsmState to = GetState(name);
			if (to == null)
				Debug.LogError("FSM " + Name + ": no state named " + name);
			return to;
		}

		/// <summary>
		/// Points every action at this FSM and its state, binds their variable fields by name, fills
		/// unassigned ones (IsNone) and runs Awake once for each action not yet woken.
		/// </summary>
		private void BindActions()
		{
			foreach (FsmState state in states)
			{
				foreach (FsmStateAction a in state.Actions)
				{
					a.Bind(this, state);
					foreach (FieldInfo f in a.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						object old = f.GetValue(a);
						object bound = BindValue(old, f.FieldType);
						if (bound != old)
							f.SetValue(a, bound);
					}
				}
			}
			foreach (FsmState state in states)
			{
				foreach (FsmStateAction a in state.Actions)
				{
					if (R.awoken.Add(a))
						a.Awake();
				}
			}
		}

		private object BindValue(object value, Type type)
		{
			if (typeof(NamedVariable).IsAssignableFrom(type))
			{
				if (value == null)
				{
					NamedVariable none = (NamedVariable)Activator.CreateInstance(type);
					none.IsNone = true;
					return none;
				}
				return Resolve((NamedVariable)value);
			}
			if (type == typeof(FsmOwnerDefault))
				return value ?? new FsmOwnerDefault();
			if (type == typeof(FsmVar))
			{
				FsmVar v = (FsmVar)value ?? new FsmVar();
				if (v.NamedVar != null)
					v.NamedVar = Resolve(v.NamedVar);
				return v;
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array array = (Array)value ?? Array.CreateInstance(element, 0);
				if (typeof(NamedVariable).IsAssignableFrom(element) || element == typeof(FsmVar) || element == typeof(FsmOwnerDefault))
				{
					for (int i = 0; i < array.Length; i++)
						array.SetValue(BindValue(array.GetValue(i), element), i);
				}
				return array;
			}
			return value;
		}

		/// <summary>A named variable becomes this FSM's variable of that name and type, else the global one; when neither exists it becomes this FSM's.</summary>
		private NamedVariable Resolve(NamedVariable variable)
		{
			if (string.IsNullOrEmpty(variable.Name))
				return variable;
			Type type = variable.GetType();
			NamedVariable found = variables.Find(variable.Name, type) ?? FsmVariables.GlobalVariables.Find(variable.Name, type);
			if (found != null)
				return found;
			variables.Add(variable);
			return variable;
		}
	}
}
