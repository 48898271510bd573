// Stand-in for the studio's DebugEx log helper.
using UnityEngine;

public static class DebugEx
{
	public static void AdLog(string message)
	{
		Debug.Log(message);
	}

	public static void AdLogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}
