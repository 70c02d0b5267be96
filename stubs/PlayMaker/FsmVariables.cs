// Stand-in for PlayMaker (HutongGames.PlayMaker): the variables of one FSM, and the global set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A set of named variables. GetFsmX creates the variable on first use; FindFsmX returns null
	/// when it does not exist. GlobalVariables is the one set shared by every FSM; it is emptied when
	/// the engine resets.
	/// </summary>
	[Serializable]
	public class FsmVariables
	{
		private static FsmVariables globals;

		private List<NamedVariable> variables = new List<NamedVariable>();

		static FsmVariables()
		{
			Engine.Resetting += () => GlobalVariables.variables.Clear();
		}

		public static FsmVariables GlobalVariables
		{
			get { return globals ?? (globals = new FsmVariables()); }
		}

		public FsmBool GetFsmBool(string name)
		{
			return Get<FsmBool>(name);
		}

		public FsmInt GetFsmInt(string name)
		{
			return Get<FsmInt>(name);
		}

		public FsmFloat GetFsmFloat(string name)
		{
			return Get<FsmFloat>(name);
		}

		public FsmString GetFsmString(string name)
		{
			return Get<FsmString>(name);
		}

		public FsmGameObject GetFsmGameObject(string name)
		{
			return Get<FsmGameObject>(name);
		}

		public FsmFloat FindFsmFloat(string name)
		{
			return (FsmFloat)Find(name, typeof(FsmFloat));
		}

		private T Get<T>(string name) where T : NamedVariable, new()
		{
			T found = (T)Find(name, typeof(T));
			if (found == null)
			{
				found = new T { Name = name };
				variables.Add(found);
			}
			return found;
		}

		/// <summary>The variable with that name and exactly that type, or null.</summary>
		internal NamedVariable Find(string name, Type type)
		{
			foreach (NamedVariable v in variables)
			{
				if (v.Name == name && v.GetType() == type)
					return v;
			}
			return null;
		}

		internal void Add(NamedVariable variable)
		{
			variables.Add(variable);
		}
	}
}
