// Stand-in for UnityEngine.Debug (Unity engine): writes the game's log lines to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
	}
}
