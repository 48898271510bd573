/*
 * Runs coroutines on one hidden object that is kept across scene loads and created on first use,
 * so they go on after the caller is destroyed. Stop must get the same IEnumerator instance that
 * was given to Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 呼び出し元が消えても動き続けるコルーチン
/// </summary>
public static class CoroutineCommon
{
	class Runner : MonoBehaviour
	{
	}

	static Runner runner;

	static Runner GetRunner
	{
		get
		{
			if (runner == null)
			{
				GameObject obj = new GameObject("CoroutineCommon");
				Object.DontDestroyOnLoad(obj);
				runner = obj.AddComponent<Runner>();
			}
			return runner;
		}
	}

	public static Coroutine Start(IEnumerator routine)
	{
		return GetRunner.StartCoroutine(routine);
	}

	public static void Stop(IEnumerator routine)
	{
		GetRunner.StopCoroutine(routine);
	}

	public static WaitForSeconds Wait(float seconds)
	{
		return new WaitForSeconds(seconds);
	}
}
