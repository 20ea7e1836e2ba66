/*
 * Replaces UnityEngine.Debug for code in the global namespace, where this class is found before
 * the one imported by the using directive, so logging and drawing calls resolve here. Every method
 * is empty and marked Conditional("RELEASE"). Calls are left out unless the calling code defines
 * RELEASE, and even when they stay, the empty bodies do nothing.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class Debug
{
	/// <summary>
	/// Argument expressions of omitted calls are not evaluated either, so any side effects written
	/// inside a Debug call only happen when RELEASE is defined.
	/// </summary>
	[Conditional("RELEASE")]
	public static void Break()
	{
	}

	[Conditional("RELEASE")]
	public static void ClearDeveloperConsole()
	{
	}

	[Conditional("RELEASE")]
	public static void DebugBreak()
	{
	}

	[Conditional("RELEASE")]
	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
	}

	[Conditional("RELEASE")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
	}

	/// <summary>
	/// The overloads match the signatures of UnityEngine.Debug, so existing call sites compile
	/// unchanged against this class.
	/// </summary>
	[Conditional("RELEASE")]
	public static void Log(object message)
	{
	}

	[Conditional("RELEASE")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}

	[Conditional("RELEASE")]
	public static void LogError(object message)
	{
	}

	[Conditional("RELEASE")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	[Conditional("RELEASE")]
	public static void LogException(Exception exception)
	{
	}

	[Conditional("RELEASE")]
	public static void LogException(Exception exception, UnityEngine.Object context)
	{
	}

	[Conditional("RELEASE")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("RELEASE")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}
}
