using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssetBundles;
using GameExtention;
using StageExtension;
using UI;
using UI.StageSelect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class CoreTests
{
	readonly Dictionary<string, int> loads = new Dictionary<string, int>();

	/// <summary>
	/// xUnit creates a new instance for every test, so the reset and the load counts start afresh
	/// each time.
	/// </summary>
	public CoreTests()
	{
		EngineLoop.Reset();
		foreach (string name in new[] { "Home", "Select", "Stage01", "Stage03" })
		{
			AddScene(name, () => { });
		}
	}

	// Registers a scene that also counts how many times it was loaded.
	void AddScene(string name, Action build)
	{
		// Every registration goes through this wrapper, so a test that re-registers a scene to
		// give it contents still has its loads counted.
		EngineLoop.AddScene(name, () =>
		{
			// Loads gives 0 for a scene not yet seen, so its first load stores 1.
			loads[name] = Loads(name) + 1;
			build();
		});
	}

	int Loads(string name)
	{
		int n;
		return loads.TryGetValue(name, out n) ? n : 0;
	}

	static string Active
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	/// <summary>
	/// The child keeps its local position under the parent, and the added component is returned so
	/// its fields can be set.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	static Home MakeHome()
	{
		GameObject go = new GameObject("Home");
		Home home = go.AddComponent<Home>();
		EngineLoop.SetField(home, "actpackage", go.AddComponent<ActPackage>());
		EngineLoop.SetField(home, "escape", go.AddComponent<AdEscapeBaner>());
		// The title UI: a UI camera over a Start button that calls UIHome.OnStart.
		UIHome ui = Child<UIHome>(go, "UIHome");
		Child<UICamera>(ui.gameObject, "Camera").gameObject.AddComponent<Camera>();
		UIButton start = Child<UIButton>(ui.gameObject, "Start");
		// The collider gives the Start button something for a touch to hit.
		start.gameObject.AddComponent<BoxCollider2D>();
		// The delegate names its target and method, and the click calls UIHome.OnStart.
		start.onClick.Add(new EventDelegate(ui, "OnStart"));
		EngineLoop.SetField(home, "uihome", ui);
		return home;
	}

	static Result MakeResult()
	{
		GameObject go = new GameObject("Result");
		Result result = go.AddComponent<Result>();
		EngineLoop.SetField(result, "credit", Child<TweenAlpha>(go, "credit"));
		EngineLoop.SetField(result, "review", new GameObject("review"));
		EngineLoop.SetField(result, "gui", Child<TweenAlpha>(go, "gui"));
		return result;
	}

	// The select scene: a grid holding one entry, which the screen clones for each label.
	static UIStageSelect MakeSelect(params string[] labels)
	{
		GameObject grid = new GameObject("Grid");
		grid.AddComponent<UIGrid>();
		GameObject entry = new GameObject("Level");
		entry.transform.SetParent(grid.transform, false);
		UIStageLevel level = entry.AddComponent<UIStageLevel>();
		// Each of the three state sprites is its own child object, set into the field of the same
		// name.
		foreach (string field in new[] { "release", "disable", "clear" })
		{
			EngineLoop.SetField(level, field, Child<UI2DSprite>(entry, field));
		}
		EngineLoop.SetField(level, "number", Child<UILabel>(entry, "number"));
		EngineLoop.SetField(level, "selection", Child<UILabel>(entry, "selection"));
		EngineLoop.SetField(level, "coll", entry.AddComponent<BoxCollider2D>());

		UIStageSelect select = new GameObject("Select").AddComponent<UIStageSelect>();
		StringList list = new StringList();
		foreach (string label in labels)
		{
			list.Add(label);
		}
		EngineLoop.SetField(select, "baselevel", level);
		EngineLoop.SetField(select, "labels", list);
		return select;
	}

	static UIStageLevel[] Levels()
	{
		// Passing true also counts inactive entries, and the entries are sorted by Index so that
		// [0] is stage 1.
		return GameObject.Find("Grid").GetComponentsInChildren<UIStageLevel>(true).OrderBy(l => l.Index).ToArray();
	}

	[Fact]
	public void HomeStartGoesToStage01FirstAndToSelectLater()
	{
		Home home = null;
		AddScene("Home", () => { home = MakeHome(); new GameObject("AdManager").AddComponent<AdManager>(); });
		// One frame after the load lets the scene's objects start before the assertions below.
		SceneManager.LoadScene("Home");
		EngineLoop.Frame();
		// A cold start: the AdManager woke before Home loaded the config, and still follows config.xml (adon).
		Assert.True(AdManager.IsAd);

		// A Began touch followed by an Ended touch is a tap. Start is the only button in the
		// scene, and the test expects the tap to lead into Stage01.
		StageScene.Touch(TouchPhase.Began);
		StageScene.Touch(TouchPhase.Ended);

		Assert.True(EngineLoop.RunUntil(() => Active == "Stage01"));
		// The first run of the game saves gameplay as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("gameplay"));
		// The test waits for the fade to finish before reloading Home, so the next start begins
		// with no fade running.
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive));

		SceneManager.LoadScene("Home");
		EngineLoop.Frame();
		// The second start, after gameplay has been saved, goes to Select, and Stage01 is still
		// loaded only once.
		home.OnGameStart();

		Assert.True(EngineLoop.RunUntil(() => Active == "Select"));
		Assert.Equal(1, Loads("Stage01"));
	}

	[Fact]
	public void HomeMailOpensEscapedSubjectAndStageSelectHandsTheFadeToSelect()
	{
		AddScene("Select", () => MakeSelect("Chapel"));
		Home home = MakeHome();
		EngineLoop.Frame();

		home.OnMail();
		// The subject is percent-encoded: spaces become %20 and non-ASCII text becomes its UTF-8
		// bytes.
		Assert.Equal("mailto:support@studio.example?subject=android%201.0.0%20June%20Bride%EF%BC%9A%E4%B8%8D%E5%85%B7%E5%90%88%E5%A0%B1%E5%91%8A",
			Application.OpenedURLs.Single());

		// Stage select waits while the app is away at the other escape page, and works once it is back.
		home.OnOtherEscape();
		// This call comes while the app is away, and 60 frames later Select has still not loaded.
		home.OnStageSelect();
		EngineLoop.Frames(60);
		Assert.Equal(0, Loads("Select"));
		// A pause followed by a resume is how the app returns, after which the same call goes
		// through.
		EngineLoop.SetPause(true);
		EngineLoop.SetPause(false);
		home.OnStageSelect();
		Assert.True(EngineLoop.RunUntil(() => Active == "Select"));
		// Select's Start takes the lock; the transition itself uncovers the screen.
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive));
		// The fade lock is released once Select is showing.
		Assert.False(CameraFade.IsFadeLock);
		Assert.Equal("Chapel", Levels()[0].Selection);
	}

	[Fact]
	public void ResultButtonLoadsItsSceneOnce()
	{
		Result result = MakeResult();
		EngineLoop.Frame();

		result.OnSelect();
		// Repeated and mixed calls below, made before and during the fade, still lead to one scene
		// load in total.
		result.OnSelect();
		Assert.True(EngineLoop.RunUntil(() => CameraFade.IsActive));
		result.OnHome();
		result.OnSelect();

		Assert.True(EngineLoop.RunUntil(() => Active == "Select"));
		EngineLoop.Frames(120);
		Assert.Equal(1, Loads("Select"));
		// The sum over all scenes is 1, so OnHome loaded nothing either.
		Assert.Equal(1, loads.Values.Sum());
	}

	[Fact]
	public void ResultReviewSavesAndOpensTheConfiguredAddress()
	{
		Result result = MakeResult();
		CoroutineCommon.Start(LoadXmlUtility.ILoad(true));
		// The second argument caps the wait at 60 frames for the shipped config to supply
		// reviewurl.
		Assert.True(EngineLoop.RunUntil(() => Act.ActData.GetString("reviewurl") != string.Empty, 60));

		result.OnReview();

		// The review tap saves this pref as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
		// It also sets the interstitial exclusion flag before the store address opens.
		Assert.True(AdInterstitial.IsExclusion);
		Assert.Equal("market://details?id=com.example.escape", Application.OpenedURLs.Single());
	}

	[Fact]
	public void StageSelectBuildsEntriesFromSavedProgress()
	{
		// Saved progress: stage 2 is released and cleared, and stage 3 is released but not
		// cleared.
		PlayerPrefs.SetInt("stage2_release", 1);
		PlayerPrefs.SetInt("stage2_clear", 1);
		PlayerPrefs.SetInt("stage3_release", 1);
		MakeSelect("Chapel", "Garden", "Hall", "Party");
		EngineLoop.Frame();
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive));

		UIStageLevel[] levels = Levels();
		Assert.Equal(new[] { "1", "2", "3", "4" }, levels.Select(l => l.Number));
		// Stage 1 has no saved pref, yet the select screen releases it and saves stage1_release
		// itself.
		Assert.Equal(1, PlayerPrefs.GetInt("stage1_release"));
		Assert.True(levels[0].IsRelease);
		Assert.False(levels[0].IsClear);
		Assert.Equal("Chapel", levels[0].Selection);
		Assert.True(levels[1].IsRelease && levels[1].IsClear);
		Assert.Equal("Garden", levels[1].Selection);
		Assert.False(levels[3].IsRelease);
		// An unreleased stage shows six full-width question marks instead of its label.
		Assert.Equal("？？？？？？", levels[3].Selection);

		// Entry index 2 is stage 3, so the tap loads Stage03.
		levels[2].OnButtonTap();

		Assert.True(EngineLoop.RunUntil(() => Active == "Stage03"));
	}

	[Fact]
	public void StageSelectNumberWithoutStageSceneLoadsHome()
	{
		UIStageSelect select = MakeSelect("Chapel");
		EngineLoop.Frame();
		Assert.True(EngineLoop.RunUntil(() => !CameraFade.IsActive));

		// No scene is registered for stage 5 (only Stage01 and Stage03 exist), and the select
		// screen loads Home instead.
		select.OnButtonTap(5);

		Assert.True(EngineLoop.RunUntil(() => Active == "Home"));
	}

	// An app launch: the saved settings stay, the first scene loads.
	static void Launch()
	{
		// Keeping PlayerPrefs across the reset is what makes this a relaunch rather than a fresh
		// install.
		EngineLoop.Reset(keepPlayerPrefs: true);
		EngineLoop.AddScene("Home", () => { });
		SceneManager.LoadScene("Home");
	}

	[Fact]
	public void CharaSwitchChangeIsReadBackAfterRestart()
	{
		Launch();
		// With nothing saved, IsChara starts true.
		Assert.True(CharaSwitch.IsChara);

		CharaSwitch.Change();
		Assert.False(CharaSwitch.IsChara);
		// The change is saved at once as 0, which the relaunch below reads back.
		Assert.Equal(0, PlayerPrefs.GetInt("ischara"));

		Launch();
		Assert.False(CharaSwitch.IsChara);
	}

	[Fact]
	public void AssetBundleLoadGivesEachEntrysAssetByTagAndFindsTags()
	{
		string dir = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "room"));
		Directory.CreateDirectory(Path.Combine(dir, "item"));
		// The manifest file lists one bundle per line, and each bundle is a directory of asset
		// files.
		File.WriteAllLines(Path.Combine(dir, "AssetBundles"), new[] { "room", "item" });
		File.WriteAllText(Path.Combine(dir, "room", "door.png"), "png");
		File.WriteAllText(Path.Combine(dir, "item", "key.png"), "png");
		AssetBundleManager.LocalSourceURL = dir;
		try
		{
			AssetBundleData data = ScriptableObject.CreateInstance<AssetBundleData>();
			data.SetABData("room", "door");
			// "desk" has no file in the room bundle, so it has no asset below.
			data.SetABData("room", "desk");
			data.SetABData("item", "key");
			AssetBundleUtility utility = new GameObject().AddComponent<AssetBundleUtility>();
			EngineLoop.SetField(utility, "data", data);

			AssetBundleUtility.AysncLoad();

			Assert.True(EngineLoop.RunUntil(() => AssetBundleUtility.IsLoaded));
			// The null-conditional gives null for desk's missing asset rather than throwing.
			Assert.Equal(new[] { "door", null, "key" }, new[] { "door", "desk", "key" }.Select(tag => AssetBundleUtility.GetAsset(tag)?.name));
			Assert.Equal("item", AssetBundleUtility.GetAssetBundleTag("key"));
			// An unknown tag gives an empty string, not null.
			Assert.Equal(string.Empty, AssetBundleUtility.GetAssetBundleTag("window"));
		}
		finally
		{
			// The finally block restores the source URL and removes the temporary bundles even
			// when an assertion fails.
			AssetBundleManager.LocalSourceURL = null;
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void LabelCopyCopiesOnceWithRunonce()
	{
		GameObject go = new GameObject();
		UILabel label = go.AddComponent<UILabel>();
		UILabel source = new GameObject().AddComponent<UILabel>();
		UILabelCopy copy = go.AddComponent<UILabelCopy>();
		EngineLoop.SetField(copy, "label", label);
		EngineLoop.SetField(copy, "copybase", source);

		source.text = "first";
		// The first frame copies "first" and disables the copier, so the second text is never
		// copied.
		EngineLoop.Frame();
		source.text = "second";
		EngineLoop.Frame();

		Assert.Equal("first", label.text);
		Assert.False(copy.enabled);
	}

	[Fact]
	public void SpriteGroupTweenAlphaFadesAfterItsDelayAndRestartsAfterResetParam()
	{
		SpriteRenderer sprite = new GameObject().AddComponent<SpriteRenderer>();
		// The fields are set by name and value: fade from alpha 1 after a 0.5-second delay over
		// the one sprite.
		var tween = StageScene.Add<SpriteGroupTweenAlpha>(sprite.gameObject, "_from", 1f, "delay", 0.5f, "tween_groups", new List<SpriteRenderer> { sprite });
		int finished = 0;
		tween.OnFinish.AddListener(() => finished++);

		EngineLoop.Frames(36);
		// After 36 frames the delay has passed and the alpha has dropped only slightly below 1.
		Assert.InRange(sprite.color.a, 0.8f, 0.99f);
		EngineLoop.RunUntil(() => finished == 1);

		// ResetParam followed by Play starts the fade again, and a second finish must come within
		// 200 frames.
		tween.ResetParam();
		tween.Play();
		Assert.True(EngineLoop.RunUntil(() => finished == 2, 200));
	}

	static UILabelTypewriter MakeTypewriter(string content, UILabel label, UnityAction onend)
	{
		GameObject go = new GameObject("Typewriter");
		go.AddComponent<BoxCollider2D>();
		UILabelTypewriter typewriter = go.AddComponent<UILabelTypewriter>();
		UnityEvent unityevent = new UnityEvent();
		unityevent.AddListener(onend);
		EngineLoop.SetField(typewriter, "label", label);
		EngineLoop.SetField(typewriter, "content", content);
		EngineLoop.SetField(typewriter, "unityevent", unityevent);
		return typewriter;
	}

	[Fact]
	public void TypewriterRevealsSkipsOnTapAndClearsOnNextTap()
	{
		UILabel label = new GameObject().AddComponent<UILabel>();
		int ended = 0;
		UILabelTypewriter typewriter = MakeTypewriter("ab\ncd", label, () => ended++);

		typewriter.Play();
		// Play shows the first character at once, before any frame has run.
		Assert.Equal("a", label.text);
		Assert.True(EngineLoop.RunUntil(() => label.text == "ab", 4));
		// The tap collider is enabled while the text is playing.
		Assert.True(typewriter.GetComponent<Collider2D>().enabled);

		typewriter.SendMessage("OnClick");
		// The first tap skips to the full text and stops playing without firing the end event.
		Assert.Equal("ab\ncd", label.text);
		Assert.False(typewriter.IsPlaying);
		EngineLoop.Frames(120);
		Assert.Equal("ab\ncd", label.text);
		Assert.Equal(0, ended);

		typewriter.SendMessage("OnClick");
		// The next tap clears the label, fires the end event once and disables the collider.
		Assert.Equal(string.Empty, label.text);
		Assert.Equal(1, ended);
		Assert.False(typewriter.GetComponent<Collider2D>().enabled);

		typewriter.Play();
		// After the clear, Play starts again from the first character.
		Assert.True(EngineLoop.RunUntil(() => label.text == "ab", 4));
	}

	[Fact]
	public void TypewriterFinishedByItselfClearsOnTap()
	{
		UILabel label = new GameObject().AddComponent<UILabel>();
		int ended = 0;
		UILabelTypewriter typewriter = MakeTypewriter("abc", label, () => ended++);

		typewriter.Play();
		Assert.True(EngineLoop.RunUntil(() => !typewriter.IsPlaying));
		Assert.Equal("abc", label.text);
		// Once playing has finished on its own, a single tap clears the label and fires the end
		// event.
		typewriter.SendMessage("OnClick");

		Assert.Equal(string.Empty, label.text);
		Assert.Equal(1, ended);
	}
}
