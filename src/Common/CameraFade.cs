/*
 * Keeps a screen cover as a colour with alpha on one object that survives scene loads, and fades
 * it in or out with coroutines run on that object. Trans closes the cover, then either loads a
 * scene, or calls a callback and waits before opening it again. IsFadeLock hands the opening after
 * a scene load over to the scene that was loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 画面を覆う幕のフェード。幕はシーンをまたいで残る
/// IsActive is true while the screen is covered or a fade runs.
/// </summary>
public static class CameraFade
{
	public enum Mode
	{
		In,
		Out,
	}

	class Runner : MonoBehaviour
	{
		public bool islock;
		public bool isactive;
		public Color color = Color.black;
	}

	static Runner runner;

	/// <summary>
	/// Created on first use and kept across loads; the getters of IsFadeLock and IsActive do not
	/// create it.
	/// </summary>
	static Runner GetRunner
	{
		get
		{
			if (runner == null)
			{
				GameObject obj = new GameObject("CameraFade");
				Object.DontDestroyOnLoad(obj);
				runner = obj.AddComponent<Runner>();
			}
			return runner;
		}
	}

	/// <summary>
	/// 次のシーンへの引き継ぎ。Trans が読み込み前に見て、立っていれば読み込み後に幕を開ける
	/// </summary>
	public static bool IsFadeLock
	{
		get { return runner != null && runner.islock; }
		set { GetRunner.islock = value; }
	}

	public static bool IsActive
	{
		get { return runner != null && runner.isactive; }
	}

	public static void SetCameraActive(bool isactive)
	{
		GetRunner.isactive = isactive;
		runner.color.a = isactive ? 1.0f : 0.0f;
	}

	public static Coroutine Start(Mode mode, float time)
	{
		// Fades from the cover's present colour, with only its alpha changing.
		return GetRunner.StartCoroutine(IFade(mode, time, runner.color));
	}

	/// <summary>
	/// 幕を閉じてscenenameを読み込む
	/// </summary>
	public static Coroutine Trans(float time, string scenename)
	{
		return GetRunner.StartCoroutine(ITrans(time, scenename));
	}

	public static Coroutine Trans(float time, float wait, System.Action atmid)
	{
		return Trans(time, wait, Color.black, atmid);
	}

	public static Coroutine Trans(float time, float wait, Color color, System.Action atmid)
	{
		return Trans(time, wait, time, color, atmid);
	}

	/// <summary>
	/// closetimeで閉じ、atmidを呼んでwaitだけ待ち、opentimeで開ける
	/// </summary>
	public static Coroutine Trans(float closetime, float wait, float opentime, Color color, System.Action atmid)
	{
		return GetRunner.StartCoroutine(ITrans(closetime, wait, opentime, color, atmid));
	}

	static IEnumerator ITrans(float time, string scenename)
	{
		yield return IFade(Mode.In, time, Color.black);

		// Read before the load; when it is set, BaseGameManager in the new scene clears it, and
		// this coroutine then opens the cover.
		bool islock = IsFadeLock;
		SceneManager.LoadScene(scenename);
		yield return null;

		if (islock)
		{
			yield return IFade(Mode.Out, time, runner.color);
		}
	}

	static IEnumerator ITrans(float closetime, float wait, float opentime, Color color, System.Action atmid)
	{
		yield return IFade(Mode.In, closetime, color);
		atmid();
		yield return new WaitForSeconds(wait);
		yield return IFade(Mode.Out, opentime, color);
	}

	static IEnumerator IFade(Mode mode, float time, Color color)
	{
		runner.isactive = true;
		float from = mode == Mode.In ? 0.0f : 1.0f;
		float to = 1.0f - from;

		// Real time, so the fade ignores Time.timeScale; for example, with time 0.5, at 0.25 s
		// into Mode.In the alpha is 0.5.
		float starttime = Time.realtimeSinceStartup;
		float diff = 0.0f;
		// A time of 0 or less skips the loop and sets the final alpha at once.
		while (diff < time)
		{
			color.a = Mathf.Lerp(from, to, diff / time);
			runner.color = color;
			yield return null;
			diff = Time.realtimeSinceStartup - starttime;
		}

		color.a = to;
		runner.color = color;
		// Stays active after Mode.In, because the screen is left covered.
		runner.isactive = mode == Mode.In;
	}
}
