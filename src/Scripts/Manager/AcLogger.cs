/*
 * Thin wrappers over Unity's Debug logging. Messages go through one shared format step, and some
 * methods add rich-text color tags or a caller prefix.
 */
using System;
using UnityEngine;

/// <summary>
/// 게임 로그: 포맷 인자를 받아 Unity 로그로 보낸다.
/// </summary>
public static class AcLogger
{
	/// <summary>
	/// Formats only when arguments are given, so braces in a plain message print as-is. For
	/// example, Log("{x}") prints {x}, while Log("{0}", 5) prints 5. A null message prints "null".
	/// </summary>
	private static string Format(object message, object[] args)
	{
		string text = message == null ? "null" : message.ToString();
		return (args == null || args.Length == 0) ? text : string.Format(text, args);
	}

	public static void Log(object message, params object[] args)
	{
		UnityEngine.Debug.Log(Format(message, args));
	}

	public static void Debug(object message, params object[] args)
	{
		// Same output as Log.
		UnityEngine.Debug.Log(Format(message, args));
	}

	public static void DebugHighlight(object message, params object[] args)
	{
		// The color tags show as color in the Unity console's rich text.
		UnityEngine.Debug.Log("<color=yellow>" + Format(message, args) + "</color>");
	}

	public static void DebugBlue(object message, params object[] args)
	{
		UnityEngine.Debug.Log("<color=cyan>" + Format(message, args) + "</color>");
	}

	public static void DebugRed(object message, params object[] args)
	{
		UnityEngine.Debug.Log("<color=red>" + Format(message, args) + "</color>");
	}

	public static void DebugColor(object message, Color color)
	{
		// Each channel is scaled to 0-255 and truncated, so r=0.5 becomes 127, written as 7F;
		// alpha is ignored. This method does not use Format.
		UnityEngine.Debug.Log(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), message));
	}

	public static void LogWarning(object message, params object[] args)
	{
		UnityEngine.Debug.LogWarning(Format(message, args));
	}

	public static void LogError(object message, params object[] args)
	{
		UnityEngine.Debug.LogError(Format(message, args));
	}

	public static void LogException(Exception exception)
	{
		UnityEngine.Debug.LogException(exception);
	}

	public static void LogTrace(string className, string methodName, string message = "", params object[] args)
	{
		// The message is formatted with args first, then prefixed as [className.methodName].
		UnityEngine.Debug.Log(string.Format("[{0}.{1}] {2}", className, methodName, Format(message, args)));
	}

	public static void SimpleTrace(string message = "")
	{
		// StackFrame(1) names the method that called SimpleTrace, not SimpleTrace itself.
		UnityEngine.Debug.Log(string.Format("[{0}] {1}", new System.Diagnostics.StackFrame(1).GetMethod().Name, message));
	}

	public static void SimpleTraceError(string message = "")
	{
		UnityEngine.Debug.LogError(string.Format("[{0}] {1}", new System.Diagnostics.StackFrame(1).GetMethod().Name, message));
	}
}
