// Stand-in for PlayMaker (HutongGames.PlayMaker): events, event targets and the owner-or-object choice.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>An event, known by its name; a state's transition for that name runs when it is sent.</summary>
	[Serializable]
	public class FsmEvent
	{
		public FsmEvent(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>Where Fsm.Event(target, name) delivers: the game only sets every FSM on the owner's game object and its children.</summary>
	[Serializable]
	public class FsmEventTarget
	{
		public enum EventTarget
		{
			GameObject
		}

		public EventTarget target;

		public FsmOwnerDefault gameObject;

		public FsmBool sendToChildren;
	}

	public enum OwnerDefaultOption
	{
		UseOwner
	}

	/// <summary>A game object field; the only option used is the FSM's owner.</summary>
	[Serializable]
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption { get; set; }
	}
}
