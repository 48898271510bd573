/*
 * Tests of UGUIWebView. View builds an inactive object with a rect and a canvas, sets the view's
 * private fields, then activates it so the setup sees them. Page writes text to a temporary file
 * and returns its file URL. Each test calls Init, runs a frame so the load completes, then checks
 * IsComplete, the load and message events, and show and hide.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class WebViewTests
{
	// A view as a scene holds it: a 400x300 rect at (500,1000) on a 1080x1920 screen, canvas scale 2.
	static UGUIWebView View(string url, bool autoshow = false)
	{
		// Clears engine state left over from earlier tests.
		EngineLoop.Reset();
		Screen.SetResolution(1080, 1920, true);
		Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
		canvas.scaleFactor = 2f;
		var go = new GameObject("WebView");
		// Kept inactive so the fields are set before activation, when autoshow initialises the
		// view.
		go.SetActive(false);
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.position = new Vector3(500f, 1000f, 0f);
		rect.sizeDelta = new Vector2(400f, 300f);
		UGUIWebView view = go.AddComponent<UGUIWebView>();
		EngineLoop.SetField(view, "recttrans", rect);
		EngineLoop.SetField(view, "canvas", canvas);
		EngineLoop.SetField(view, "url", url);
		EngineLoop.SetField(view, "autoshow", autoshow);
		go.SetActive(true);
		return view;
	}

	static string Page(string text)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, text);
		return "file://" + path;
	}

	[Fact]
	public void InitSetsInsetsFromRectAndCanvasThenLoadShowAndHideReachTheView()
	{
		UGUIWebView view = View(Page("<p>news</p>"));
		bool? loaded = null;
		view.OnLoadCompleted += (ok, err) => loaded = ok;

		view.Init();
		UniWebView web = view.GetComponent<UniWebView>();
		// The rect scales by 2 to 800x600 around (500, 1000). That gives left 500-400=100 and
		// right 1080-900=180, plus top 1920-1300=620 and bottom 1000-300=700.
		Assert.Equal(new[] { 620, 100, 700, 180 }, new[] { web.insets.top, web.insets.left, web.insets.bottom, web.insets.right });

		EngineLoop.Frame();
		Assert.True(loaded);
		Assert.True(view.IsComplete);
		Assert.False(web.isShowing);

		view.Show();
		Assert.True(view.IsShow && web.isShowing);
		view.Hide();
		Assert.False(view.IsShow || web.isShowing);
	}

	[Fact]
	public void AutoshowInitialisesOnAwakeAndTheLoadedPageShowsItself()
	{
		UGUIWebView view = View(Page("top"), autoshow: true);
		UniWebView web = view.GetComponent<UniWebView>();
		Assert.NotNull(web);

		EngineLoop.Frame();
		Assert.True(view.IsComplete);
		Assert.True(web.isShowing);
	}

	[Fact]
	public void AFailedReloadClearsIsCompleteAndReportsTheError()
	{
		UGUIWebView view = View(Page("first"));
		string error = null;
		view.OnLoadCompleted += (ok, err) => error = err;
		view.Init();
		EngineLoop.Frame();
		Assert.True(view.IsComplete);

		// Reloading a missing path reports an error and clears IsComplete.
		view.Reload("file:///nonexistent/page.html");
		EngineLoop.Frame();
		Assert.False(view.IsComplete);
		Assert.False(string.IsNullOrEmpty(error));
	}

	[Fact]
	public void LoadAndReloadBeforeInitDoNothing()
	{
		UGUIWebView view = View(Page("x"));
		// Without Init there is no UniWebView, so load and reload do nothing.
		view.Load();
		view.Reload();
		EngineLoop.Frame();
		Assert.Null(view.GetComponent<UniWebView>());
		Assert.False(view.IsComplete);
	}

	[Fact]
	public void AMessageFromThePageIsPassedOnAndLogged()
	{
		// A uniwebview URL used as the page comes back through the message event and is logged.
		UGUIWebView view = View("uniwebview://close?from=page");
		string raw = null;
		view.OnReceivedMessaged += m => raw = m.rawMessage;
		view.Init();
		EngineLoop.Frame();
		Assert.Equal("uniwebview://close?from=page", raw);
		Assert.Contains("uniwebview://close?from=page", Debug.Logs);
	}
}
