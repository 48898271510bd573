/*
 * Builds and runs the Home scene twice, keeping PlayerPrefs between runs, so the second run shows
 * what the first one saved. Each run waits for the title or the promotion page and closes the
 * promotion page if it shows. It then taps the screen centre, waits for another scene, and prints
 * the sounds played, the gameplay value and any opened addresses.
 */
using System;
using System.Linq;
using AdSettings.Nend;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine's part for the game's first scene: builds "Home", plays it, taps Start and reports what happened.
public static class Program
{
	public static void Main()
	{
		for (int run = 1; run <= 2; run++)
		{
			// keepPlayerPrefs keeps saved values, so run 2 starts with whatever run 1 stored, such
			// as gameplay.
			EngineLoop.Reset(keepPlayerPrefs: true);
			Home home = null;
			// home is set only when this builder runs as Home loads, and it is read right after
			// LoadScene, so the scene must be registered before that call.
			EngineLoop.AddScene("Home", () => home = BuildHome());
			// Empty scenes, so a load from Home has a scene to open.
			EngineLoop.AddScene("Stage01", () => { });
			EngineLoop.AddScene("Select", () => { });
			SceneManager.LoadScene("Home");

			AdEscapeBaner escape = home.GetComponent<AdEscapeBaner>();
			ActPackage package = home.GetComponent<ActPackage>();
			// Stops as soon as either the title or the promotion page shows.
			EngineLoop.RunUntil(() => escape.IsShow || package.IsShow);
			if (package.IsShow)
			{
				Console.WriteLine("Run " + run + ": the promotion page shows; closing it");
				home.OnActPackageClose();
			}
			Console.WriteLine("Run " + run + ": title shown = " + escape.IsShow + ", music = " + AudioController.CurrentMusicID + ", ads on = " + AdManager.IsAd);

			// A finger down and up on the Start button at the screen's centre.
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
			{
				// Integer division picks the centre pixel; for example, 1920 by 1080 gives (960,
				// 540).
				EngineLoop.SetTouches(new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2), phase = phase });
				// One frame per phase, so the press and the release arrive in separate frames.
				EngineLoop.Frame();
			}
			EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Home");
			Console.WriteLine("Run " + run + ": the tap on Start loaded scene \"" + SceneManager.GetActiveScene().name + "\"");
			Console.WriteLine("  sounds played : " + string.Join(", ", AudioController.PlayedAudioIDs));
			Console.WriteLine("  gameplay      : " + PlayerPrefs.GetInt("gameplay"));
			// DefaultIfEmpty prints "none" when no address was opened.
			Console.WriteLine("  addresses     : " + string.Join(", ", Application.OpenedURLs.DefaultIfEmpty("none")));
		}
	}

	// The objects the Home scene holds, with their serialized fields set as the scene file sets them.
	static Home BuildHome()
	{
		var audio = new GameObject("AudioController");
		audio.AddComponent<AudioController>();
		UnityEngine.Object.DontDestroyOnLoad(audio);
		foreach (string id in new[] { "op_end", "bell", "btn", "btn_close" }) AudioController.RegisterAudio(id, 0.5f);
		new GameObject("AdInterstitial").AddComponent<AdInterstitial>();

		var setting = new AdSetting();
		setting.nend.top.Add(new AdNendSettings.AdBannerInfo { calltag = "上段バナー" });
		setting.nend.bottom.Add(new AdNendSettings.AdBannerInfo { calltag = "下段バナー" });
		var ads = new GameObject("AdManager");
		// Inactive while the setting field is set, so that AdManager's Awake, run on activation,
		// already sees it.
		ads.SetActive(false);
		EngineLoop.SetField(ads.AddComponent<AdManager>(), "setting", setting);
		ads.SetActive(true);

		var go = new GameObject("Home");
		// Kept inactive until every field below is set; activating it at the end runs the
		// components' Awake with those values.
		go.SetActive(false);
		Home home = go.AddComponent<Home>();
		ActPackage package = go.AddComponent<ActPackage>();
		EngineLoop.SetField(package, "page", "package.html");
		EngineLoop.SetField(home, "actpackage", package);
		EngineLoop.SetField(home, "escape", go.AddComponent<AdEscapeBaner>());
		var dialog = new GameObject("Dialog");
		dialog.SetActive(false);
		EngineLoop.SetField(home, "dialog", dialog);

		// The title UI: a UI camera over a Start button that calls UIHome.OnStart.
		var ui = new GameObject("UIHome");
		ui.transform.SetParent(go.transform, false);
		UIHome uihome = ui.AddComponent<UIHome>();
		var camera = new GameObject("UICamera");
		camera.transform.SetParent(ui.transform, false);
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		var start = new GameObject("Start");
		start.transform.SetParent(ui.transform, false);
		start.AddComponent<BoxCollider2D>();
		start.AddComponent<UIButton>().onClick.Add(new EventDelegate(uihome, "OnStart"));
		EngineLoop.SetField(home, "uihome", uihome);
		go.SetActive(true);
		return home;
	}
}
