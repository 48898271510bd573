// Stand-in for the Unity engine's Debug (no Unity here; messages are kept in Debug.Logs).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> Logs = new List<string>();

		public static void Log(object message) => Write(message);
		public static void LogWarning(object message) => Write(message);
		public static void LogError(object message) => Write(message);

		private static void Write(object message)
		{
			Logs.Add(message == null ? "Null" : message.ToString());
		}
	}
}
