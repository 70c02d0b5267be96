// Stand-in for the Unity engine (UnityEngine): Debug.
using System;

namespace UnityEngine
{
	/// <summary>Writes one console line per call, with its level, and keeps it in Engine.Log.</summary>
	public static class Debug
	{
		static void Write(string level, object message, Object context)
		{
			string line = "[" + level + "] " + (message == null ? "Null" : message.ToString());
			if ((object)context != null)
				line += " (" + context.name + ")";
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}

		public static void Log(object message) { Write("Log", message, null); }
		public static void Log(object message, Object context) { Write("Log", message, context); }
		public static void LogWarning(object message) { Write("Warning", message, null); }
		public static void LogWarning(object message, Object context) { Write("Warning", message, context); }
		public static void LogError(object message) { Write("Error", message, null); }
		public static void LogError(object message, Object context) { Write("Error", message, context); }
		public static void LogException(Exception exception, Object context) { Write("Exception", exception, context); }

		/// <summary>There is no renderer: the line is printed.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
		{
			Write("DrawLine", start + " -> " + end + " " + color, null);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
			Write("DrawRay", start + " + " + dir + " " + color, null);
		}
	}
}
