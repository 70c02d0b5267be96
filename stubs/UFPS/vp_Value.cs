// Stand-in for UFPS: values (a property some registered object exposes through the handler).
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// A value read through the bound property OnValue_X of type V: Get() reads the last registered
/// object that has a getter (default when none).
/// </summary>
public class vp_Value<V> : vp_Event
{
	public delegate T Getter<T>();
	public Getter<V> Get;

	public vp_Value()
	{
		Get = GetLast;
	}

	V GetLast()
	{
		List<Func<V>> getters = Each<Func<V>>(0);
		return getters.Count > 0 ? getters[getters.Count - 1]() : default(V);
	}

	protected override Delegate[] Find(object target)
	{
		PropertyInfo p = Property(target, typeof(V));
		MethodInfo get = p != null ? p.GetGetMethod(true) : null;
		return new Delegate[] { get != null ? Delegate.CreateDelegate(typeof(Func<V>), target, get) : null };
	}
}
