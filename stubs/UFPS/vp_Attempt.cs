// Stand-in for UFPS: attempts (calls that may fail, answered by OnAttempt_X methods).
using System;

/// <summary>
/// An attempt without argument: Try() calls every bound bool OnAttempt_X() and answers true when
/// any succeeded (false when none is bound).
/// </summary>
public class vp_Attempt : vp_Event
{
	public delegate bool Tryer();
	public Tryer Try;

	public vp_Attempt()
	{
		Try = TryAll;
	}

	bool TryAll()
	{
		bool done = false;
		foreach (Func<bool> f in Each<Func<bool>>(0))
			done |= f();
		return done;
	}

	protected override Delegate[] Find(object target)
	{
		return new Delegate[] { Method<Func<bool>>(target, "OnAttempt_") };
	}
}

/// <summary>
/// An attempt with an argument: Try(value) calls every bound bool OnAttempt_X(V).
/// </summary>
public class vp_Attempt<V> : vp_Attempt
{
	public delegate bool Tryer<T>(T value);
	public new Tryer<V> Try;

	public vp_Attempt()
	{
		Try = TryAll;
	}

	bool TryAll(V value)
	{
		bool done = false;
		foreach (Func<V, bool> f in Each<Func<V, bool>>(0))
			done |= f(value);
		return done;
	}

	protected override Delegate[] Find(object target)
	{
		return new Delegate[] { Method<Func<V, bool>>(target, "OnAttempt_") };
	}
}
