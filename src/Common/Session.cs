using System.Collections.Generic;

/// <summary>
/// 遊んでいるステージの間だけのフラグ（保存しない）
/// The stage manager clears it when a stage starts, so item and stage flags do not reach the next one.
/// </summary>
public static class Session
{
	static Dictionary<string, bool> flags = new Dictionary<string, bool>();

	public static bool GetBool(string key)
	{
		bool value;
		return flags.TryGetValue(key, out value) && value;
	}

	public static void SetBool(string key, bool value)
	{
		flags[key] = value;
	}

	public static void Clear()
	{
		flags.Clear();
	}
}
