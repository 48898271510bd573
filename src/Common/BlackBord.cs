/*
 * Reads a saved flag: a stored 1 is true, and any other int is false.
 */
using UnityEngine;

/// <summary>
/// シーンやアプリの再起動をまたいで残るフラグ（PlayerPrefsに1/0で保存）
/// </summary>
public static class BlackBord
{
	public static bool GetBool(string key, bool defaultvalue = false)
	{
		return PlayerPrefs.GetInt(key, defaultvalue ? 1 : 0) == 1;
	}
}
