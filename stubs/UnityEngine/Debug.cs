// Stand-in for the Unity engine's Debug (no Unity here; messages are kept in Debug.Logs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> Logs = new List<string>();

		public static void Log(object message) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);

		private static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Logs.Add(text);
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STUB_LOG")))
			{
				Console.Error.WriteLine(level + ": " + text);
			}
		}
	}
}
