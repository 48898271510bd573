// Stand-in for the studio's remote config (Act.ActData): the values LoadXmlUtility read from the config XML.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Act
{
	public static class ActData
	{
		private static readonly Dictionary<string, string> datas = new Dictionary<string, string>();

		static ActData()
		{
			EngineLoop.Resetting += datas.Clear;
		}

		internal static bool IsLoaded
		{
			get { return datas.Count > 0; }
		}

		/// <summary>
		/// Empty for a key the config does not hold. Read before anything loaded the config, it reads the config first.
		/// </summary>
		public static string GetString(string key)
		{
			if (!IsLoaded)
			{
				// The stand-in's request is done at once, so the load runs to its end here.
				IEnumerator load = LoadXmlUtility.ILoad(false);
				while (load.MoveNext()) { }
			}
			string value;
			return datas.TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// 0 for a missing or non-numeric value.
		/// </summary>
		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		internal static void Set(Dictionary<string, string> values)
		{
			datas.Clear();
			foreach (KeyValuePair<string, string> pair in values) datas[pair.Key] = pair.Value;
		}
	}
}
