// Stand-in for the Unity engine's PlayerPrefs (no Unity here; kept in memory).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}
}
