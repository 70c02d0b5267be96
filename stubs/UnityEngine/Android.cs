// Stand-in for the Unity engine (UnityEngine): the Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
using System;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	/// <summary>
	/// A Java object on the device. Calls are printed; a runnable handed to runOnUiThread runs; static fields
	/// read as their default value, except object fields, which read as a Java object of that name.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string m_className;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			Print("new " + className, args);
		}

		static void Print(string what, object[] args)
		{
			Debug.Log("[Android] " + what + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
		}

		public void Call(string methodName, params object[] args)
		{
			Print(m_className + "." + methodName, args);
			if (methodName == "runOnUiThread")
				foreach (object a in args)
					if (a is AndroidJavaRunnable)
						((AndroidJavaRunnable)a)();
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Print(m_className + "." + methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
			return default(T);
		}

		public override string ToString()
		{
			return m_className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	/// <summary>A C# object standing for a Java interface: Java calls reach its methods by name (Invoke).</summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		/// <summary>Calls the method of that name (any access) whose parameter count matches, as Java would through the interface.</summary>
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			for (Type t = GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length == args.Length)
						return m.Invoke(this, args) as AndroidJavaObject;
			Debug.LogError("No such proxy method: " + javaInterface + "." + methodName);
			return null;
		}
	}
}
