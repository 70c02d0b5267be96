// Stand-in for UFPS: the base of the event handler's events and the by-name binding they share.
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One named event of a vp_EventHandler. Every object registered with the handler is bound to it
/// through the methods or properties it declares under the event's name (OnStart_Name,
/// OnMessage_Name, OnValue_Name, ...), at any access level.
/// </summary>
public abstract class vp_Event
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>
	/// The bound objects with what each declares, in registration order.
	/// </summary>
	readonly List<KeyValuePair<object, Delegate[]>> m_Bindings = new List<KeyValuePair<object, Delegate[]>>();

	/// <summary>
	/// The name of the handler's field that holds this event.
	/// </summary>
	public string EventName { get; internal set; }

	/// <summary>
	/// The delegates the target declares for this event, one slot per kind of callback.
	/// </summary>
	protected abstract Delegate[] Find(object target);

	internal void Bind(object target)
	{
		Delegate[] found = Find(target);
		if (Array.Exists(found, d => d != null))
			m_Bindings.Add(new KeyValuePair<object, Delegate[]>(target, found));
	}

	internal void Unbind(object target)
	{
		m_Bindings.RemoveAll(b => b.Key == target);
	}

	/// <summary>
	/// The bound callbacks of one slot, skipping destroyed targets; taken as a copy, so callbacks
	/// may register or unregister while it runs.
	/// </summary>
	protected List<D> Each<D>(int slot) where D : Delegate
	{
		List<D> list = new List<D>();
		foreach (KeyValuePair<object, Delegate[]> b in m_Bindings.ToArray())
		{
			UnityEngine.Object o = b.Key as UnityEngine.Object;
			if (b.Value[slot] != null && !(o is UnityEngine.Object && o == null))
				list.Add((D)b.Value[slot]);
		}
		return list;
	}

	/// <summary>
	/// The method prefix + EventName of the target (most derived first) whose signature matches
	/// the delegate type D, bound to the target; null when it has none.
	/// </summary>
	protected D Method<D>(object target, string prefix) where D : Delegate
	{
		MethodInfo invoke = typeof(D).GetMethod("Invoke");
		Type[] args = Array.ConvertAll(invoke.GetParameters(), p => p.ParameterType);
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(prefix + EventName, Members, null, args, null);
			if (m != null && m.ReturnType == invoke.ReturnType)
				return (D)Delegate.CreateDelegate(typeof(D), target, m);
		}
		return null;
	}

	/// <summary>
	/// The target's property OnValue_EventName of the given type, or null.
	/// </summary>
	protected PropertyInfo Property(object target, Type type)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			PropertyInfo p = t.GetProperty("OnValue_" + EventName, Members);
			if (p != null && p.PropertyType == type)
				return p;
		}
		return null;
	}
}
