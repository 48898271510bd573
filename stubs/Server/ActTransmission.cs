// Stand-in for the studio's action-log client (ActTransmission): keeps what the game sends instead of posting it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ActTransmission
{
	public class PostData
	{
		public string Key { get; private set; }
		public int Value { get; private set; }

		public PostData(string key, int value)
		{
			Key = key;
			Value = value;
		}
	}

	/// <summary>
	/// One query parameter a page request carries.
	/// </summary>
	[Serializable]
	public class GetData
	{
		public string Key;
		public string Value;

		public override string ToString()
		{
			return "&" + Key + "=" + Value;
		}
	}

	public static class DataTransmission
	{
		/// <summary>
		/// Every log sent, in order.
		/// </summary>
		public static readonly List<PostData> Sent = new List<PostData>();

		static DataTransmission()
		{
			EngineLoop.Resetting += Sent.Clear;
		}

		public static IEnumerator LogToServer(PostData data)
		{
			Sent.Add(data);
			yield break;
		}
	}
}
