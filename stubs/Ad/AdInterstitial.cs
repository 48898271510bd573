// Stand-in for the ad wrapper library's AdInterstitial: interstitials, more-apps page, Five rectangle, reward movie (no network).
using System.Collections.Generic;
using UnityEngine;
using Ad.Extension;

public class AdInterstitial : MonoBehaviour
{
	/// <summary>
	/// Set when the player has just left the game through an ad or a store page; the next interstitial is skipped.
	/// </summary>
	public static bool IsExclusion { get; set; }

	/// <summary>
	/// A reward movie is loaded and can be shown.
	/// </summary>
	public static bool IsMovie { get; private set; }

	public static event MovieEvent OnMovieEvent;

	/// <summary>
	/// What was shown, in order: "stageselect" for an interstitial, "moreapp" for the more-apps page.
	/// </summary>
	public List<string> Shown { get; private set; } = new List<string>();

	static AdInterstitial()
	{
		EngineLoop.Resetting += () =>
		{
			IsExclusion = false;
			IsMovie = false;
			OnMovieEvent = null;
		};
	}

	public void Init()
	{
		IsMovie = true;
		if (OnMovieEvent != null) OnMovieEvent("reward", MovieState.READY, string.Empty);
	}

	public void StageSelectAdShow()
	{
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		Shown.Add("stageselect");
	}

	public void MoreAppShow()
	{
		Shown.Add("moreapp");
	}

	public void FiveRectanShow(string adtag)
	{
	}

	public void FiveRectanHide()
	{
	}

	// The movie plays to its end at once; a new one is ready straight after.
	public void MovieShow()
	{
		if (OnMovieEvent == null) return;
		if (IsMovie) OnMovieEvent("reward", MovieState.FINISH, string.Empty);
		else OnMovieEvent("reward", MovieState.FAILD, "no movie loaded");
	}

	// The stand-in's movie holds nothing to release.
	public void MovieDispose()
	{
	}

	private void OnDestroy()
	{
		IsMovie = false;
	}
}
