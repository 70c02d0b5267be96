/*
 * Wraps Unity's Debug logging and line and ray drawing behind static methods that share one
 * Disabled flag. Every public log method funnels into doLog, which adds an optional tag prefix and
 * picks the matching Debug call by level; the untagged forms just pass a null tag. The drawing
 * overloads fill in defaults and funnel into doDrawLine or doDrawRay, which skip drawing while
 * Disabled is set.
 */
using System;

using UnityEngine;
using UnityObject = UnityEngine.Object;

/// <summary>
/// Extends Unity's logging and debugging utilities with support for tagged logging that can
/// be disabled at runtime. While disabled, only messages of the "Info" level and above are logged.
/// Unity's own logging and debugging utilities remains unaffected.
/// </summary>
public class DEBUG
{
	private enum LogLevel
	{
		Undefined = 0, // messages that are NOT bound to a "log level"
		Info,
		Warning,
		Error,
		Exception
	}
	/// <summary>
	/// Shared static switch read on every call, so setting it takes effect at once for all callers;
	/// it starts false, leaving everything enabled.
	/// </summary>
	public static bool Disabled { get; set; }
	private static void doLog(LogLevel level, string tag, object message, UnityObject context)
	{
		// Only level-less messages from Log and LogWithTag are dropped here; Info, Warning, Error
		// and Exception messages still pass while disabled.
		if (Disabled && level == LogLevel.Undefined)
		{
			return;
		}

		if (!string.IsNullOrEmpty(tag))
		{
			// Replaces the message with a formatted string, e.g. tag "AI" and message 42 become
			// "[AI] 42"; a null or empty tag leaves the original message object untouched.
			message = string.Format("[{0}] {1}", tag, message);
		}
		switch (level)
		{
			case LogLevel.Undefined:
				Debug.Log(message, context);
				break;
			case LogLevel.Info:
				Debug.Log(message, context);
				break;
			case LogLevel.Warning:
				Debug.LogWarning(message, context);
				break;
			case LogLevel.Error:
				Debug.LogError(message, context);
				break;
			case LogLevel.Exception:
				// The cast holds because LogException passes a null tag, so the message was never
				// turned into a string above.
				Debug.LogException((Exception)message, context);
				break;
		}
	}
	public static void LogWithTag(string tag, object message, UnityObject context = null)
	{
		doLog(LogLevel.Undefined, tag, message, context);
	}
	public static void Log(object message, UnityObject context = null)
	{
		LogWithTag(null, message, context);
	}
	public static void LogInfoWithTag(string tag, object message, UnityObject context = null)
	{
		doLog(LogLevel.Info, tag, message, context);
	}
	public static void LogInfo(object message, UnityObject context = null)
	{
		LogInfoWithTag(null, message, context);
	}
	public static void LogWarningWithTag(string tag, object message, UnityObject context = null)
	{
		doLog(LogLevel.Warning, tag, message, context);
	}
	public static void LogWarning(object message, UnityObject context = null)
	{
		LogWarningWithTag(null, message, context);
	}
	public static void LogErrorWithTag(string tag, object message, UnityObject context = null)
	{
		doLog(LogLevel.Error, tag, message, context);
	}
	public static void LogError(object message, UnityObject context = null)
	{
		LogErrorWithTag(null, message, context);
	}
	public static void LogException(Exception exception, UnityObject context = null)
	{
		doLog(LogLevel.Exception, null, exception, context);
	}
	private static void doDrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
		// Drawing has no level, so the flag suppresses every line here rather than only some of
		// them.
		if (Disabled)
		{
			return;
		}

		Debug.DrawLine(start, end, color, duration, depthTest);
	}
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
		doDrawLine(start, end, color, duration, depthTest);
	}
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
		doDrawLine(start, end, color, duration, true);
	}
	/// <summary>
	/// The shorter overloads default to zero duration with depth testing on, and the two-point form
	/// also uses white; the DrawRay overloads below follow the same pattern.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
		doDrawLine(start, end, color, 0, true);
	}
	public static void DrawLine(Vector3 start, Vector3 end)
	{
		doDrawLine(start, end, Color.white, 0, true);
	}
	private static void doDrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
		// As with lines, the flag suppresses every ray.
		if (Disabled)
		{
			return;
		}

		Debug.DrawRay(start, dir, color, duration, depthTest);
	}
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
		doDrawRay(start, dir, color, duration, depthTest);
	}
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
		doDrawRay(start, dir, color, duration, true);
	}
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
		doDrawRay(start, dir, color, 0, true);
	}
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
		doDrawRay(start, dir, Color.white, 0, true);
	}
}
