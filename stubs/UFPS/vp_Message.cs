// Stand-in for UFPS: messages (calls sent to every bound OnMessage_X method).
using System;

/// <summary>
/// A message without argument: Send() calls every bound OnMessage_X().
/// </summary>
public class vp_Message : vp_Event
{
	public delegate void Sender();
	public Sender Send;

	public vp_Message()
	{
		Send = SendToAll;
	}

	void SendToAll()
	{
		foreach (Action a in Each<Action>(0))
			a();
	}

	protected override Delegate[] Find(object target)
	{
		return new Delegate[] { Method<Action>(target, "OnMessage_") };
	}
}

/// <summary>
/// A message with an argument. Nothing sends one here: the type only declares the handler's event.
/// </summary>
public class vp_Message<V> : vp_Message
{
}

/// <summary>
/// A message with an argument and a result: Send(value) calls every bound VResult OnMessage_X(V)
/// and answers the last one's result, or the default when none is bound.
/// </summary>
public class vp_Message<V, VResult> : vp_Message
{
	public delegate TResult Sender<T, TResult>(T value);
	public new Sender<V, VResult> Send;

	public vp_Message()
	{
		Send = SendToAll;
	}

	VResult SendToAll(V value)
	{
		VResult result = default(VResult);
		foreach (Func<V, VResult> f in Each<Func<V, VResult>>(0))
			result = f(value);
		return result;
	}

	protected override Delegate[] Find(object target)
	{
		return new Delegate[] { Method<Func<V, VResult>>(target, "OnMessage_") };
	}
}
