using System;
using System.Collections;
using System.IO;
using System.Linq;
using Ad.Extension;
using Ad.WebView;
using AdSettings.Fluct;
using AdSettings.Nend;
using AdSettings.WebView;
using GameExtention;
using GoogleMobileAds.Api;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

public class AdTests
{
	// Loads the shipped config, or a config of only the given key/value pairs.
	static void LoadConfig(params string[] pairs)
	{
		EngineLoop.Reset();
		// A GUID in "N" form gives every call its own directory, so configs from successive calls
		// cannot mix.
		string dir = Path.Combine(Path.GetTempPath(), "adtests-" + Guid.NewGuid().ToString("N"));
		// With no pairs, nothing is written and BaseURL is left as it is; the Directory.Exists
		// check at the end then has nothing to delete.
		if (pairs.Length > 0)
		{
			Directory.CreateDirectory(dir);
			// Pairs are read two at a time, and an odd trailing key is dropped by the integer
			// division. For example, ("adenable", "adon") becomes <data
			// key="adenable">adon</data>, and an empty value gives an empty element.
			string datas = string.Concat(Enumerable.Range(0, pairs.Length / 2).Select(i => "<data key=\"" + pairs[2 * i] + "\">" + pairs[2 * i + 1] + "</data>"));
			File.WriteAllText(Path.Combine(dir, "config.xml"), "<config>" + datas + "</config>");
			// The trailing slash matters because a name appended to BaseURL, such as config.xml,
			// must land inside the directory.
			ServerExamination.BaseURL = new Uri(dir + "/").AbsoluteUri;
		}
		bool done = false;
		// A local iterator waits on the loader and then flags completion, which RunUntil polls one
		// frame at a time.
		IEnumerator Load()
		{
			yield return LoadXmlUtility.ILoad(true);
			done = true;
		}
		CoroutineCommon.Start(Load());
		EngineLoop.RunUntil(() => done);
		// BaseURL is cleared only after done is set, so the loader has already read the file that
		// is deleted here.
		ServerExamination.BaseURL = null;
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	static AdNendSettings.AdBannerInfo Nend(string calltag, AdNendSettings.BannerChangeType type)
	{
		return new AdNendSettings.AdBannerInfo { calltag = calltag, changetype = type };
	}

	// An AdManager as a scene holds it: its settings are in place before Awake.
	static AdManager Manager()
	{
		var setting = new AdSetting();
		setting.nend.top.Add(Nend("上段バナー", AdNendSettings.BannerChangeType.News));
		setting.nend.bottom.Add(Nend("下段バナー", AdNendSettings.BannerChangeType.BOTTOM));
		// Two rectangle entries: the first test shows them becoming NendAdRectangle00 and
		// NendAdRectangle01, one object per list entry, numbered from 00.
		setting.nend.rectangle.Add(Nend("上レクタングル", AdNendSettings.BannerChangeType.News));
		setting.nend.rectangle.Add(Nend("下レクタングル", AdNendSettings.BannerChangeType.News));
		setting.webview.bottom.Add(new AdWebViewSettings.BannerInfo { name = "下段バナー" });
		setting.fluct.上段バナー.Add(new AdBanner { calltag = "上段バナー" });
		setting.fluct.レクタングル.Add(new AdBanner { calltag = "上レクタングル" });
		var go = new GameObject("AdManager");
		// The object stays inactive while the setting field is written, and becomes active only at
		// the end with the setting in place.
		go.SetActive(false);
		AdManager manager = go.AddComponent<AdManager>();
		EngineLoop.SetField(manager, "setting", setting);
		go.SetActive(true);
		return manager;
	}

	static string[] Shown(AdManager manager)
	{
		// The names are sorted so that the assertions do not depend on the order in which the
		// children were created.
		return manager.GetComponentsInChildren<NendAdBanner>().Where(b => b.IsShow).Select(b => b.name).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void ConfigModeCreatesNendBannersAndShowHideReachOnlyTheTaggedOnes()
	{
		LoadConfig();
		AdManager manager = Manager();

		Assert.True(AdManager.IsAd);
		Assert.Equal(new[] { "NendAdRectangle00", "NendAdRectangle01", "NendBottomBanner00", "NendTopBanner00" },
			manager.GetComponentsInChildren<NendAdBanner>().Select(b => b.name).OrderBy(n => n));
		// The setting has a webview bottom entry, but the shipped config makes only nend banners.
		Assert.Empty(manager.GetComponentsInChildren<AdWebViewBanner>());

		manager.BannerShow("上段バナー");
		Assert.Equal(new[] { "NendTopBanner00" }, Shown(manager));
		manager.BannerShow("下段バナー");
		manager.RectangleShow("上レクタングル");
		Assert.Equal(new[] { "NendAdRectangle00", "NendBottomBanner00", "NendTopBanner00" }, Shown(manager));

		// An empty tag hides both the top and the bottom banner but leaves the rectangle shown, so
		// banner hiding and rectangle hiding are separate.
		manager.BannerHide(string.Empty);
		Assert.Equal(new[] { "NendAdRectangle00" }, Shown(manager));
		// Hiding the other rectangle's tag leaves NendAdRectangle00 shown, so a tag reaches only
		// the entries that carry it.
		manager.RectangleHide("下レクタングル");
		Assert.Equal(new[] { "NendAdRectangle00" }, Shown(manager));
		// With no tag, every rectangle is hidden.
		manager.RectangleHide();
		Assert.Empty(Shown(manager));
	}

	[Fact]
	public void UnknownModeFallsBackToNendWhileAKnownOneIsKept()
	{
		// The unknown mode "banner" and the empty rectanglemode both fall back to Nend, while
		// "webview" for the bottom is kept.
		LoadConfig("adenable", "adon", "top_bannermode", "banner", "bottom_bannermode", "webview", "rectanglemode", "");
		AdManager manager = Manager();

		Assert.Equal(AdBannerType.Nend, manager.TopBannerType);
		Assert.Equal(AdBannerType.WebView, manager.BottomBannerType);
		Assert.Equal(AdRectangleType.Nend, manager.RectangleType);
		AdWebViewBanner bottom = manager.GetComponentsInChildren<AdWebViewBanner>().Single();
		Assert.Equal("WebBottomBanner00", bottom.name);

		manager.BannerShow("下段バナー");
		Assert.True(bottom.IsShow);
		// Showing the bottom tag reaches only the web-view banner, since no nend bottom banner was
		// created to share it.
		Assert.Empty(Shown(manager));
		Assert.DoesNotContain(manager.GetComponentsInChildren<NendAdBanner>(), b => b.name == "NendBottomBanner00");

		// LoadConfig resets the world, so the first manager is gone before the second is built.
		LoadConfig("adenable", "adon", "rectanglemode", "five");
		manager = Manager();
		Assert.Equal(AdRectangleType.Five, manager.RectangleType);
		Assert.DoesNotContain(manager.GetComponentsInChildren<NendAdBanner>(), b => b.name.StartsWith("NendAdRectangle"));
	}

	[Fact]
	public void FluctModeLoadsATagsViewAtItsFirstShowAndSwitchesOnlyThatTag()
	{
		LoadConfig("adenable", "adon", "top_bannermode", "fluct", "bottom_bannermode", "fluct", "rectanglemode", "fluct");
		AdManager manager = Manager();

		manager.BannerShow("上段バナー");
		manager.RectangleShow("上レクタングル");
		// Views holds exactly the two shown tags in the order they were shown, top first, both
		// visible.
		Assert.Equal(new[] { true, true }, BannerView.Views.Select(v => v.IsShow));
		manager.BannerHide("上段バナー");
		Assert.Equal(new[] { false, true }, BannerView.Views.Select(v => v.IsShow));

		UnityEngine.Object.Destroy(manager.gameObject);
		// The destroy is checked only after a frame, since Object.Destroy takes effect at the end
		// of the frame.
		EngineLoop.Frame();
		Assert.Empty(BannerView.Views);
	}

	[Fact]
	public void AdsOffCreatesNendWhateverTheModes()
	{
		LoadConfig("adenable", "adoff", "top_bannermode", "webview", "bottom_bannermode", "webview");
		AdManager manager = Manager();

		// "adoff" turns ads off, and the bottom stays Nend even though its mode is webview.
		Assert.False(AdManager.IsAd);
		Assert.Equal(AdBannerType.Nend, manager.BottomBannerType);
		Assert.Empty(manager.GetComponentsInChildren<AdWebViewBanner>());
		manager.BannerShow("下段バナー");
		Assert.Equal(new[] { "NendBottomBanner00" }, Shown(manager));
	}

	// A web view over a 420x800 panel centred at (-10, 32) under a camera of one pixel a unit on 640x1136.
	static NGUIWebview WebView(NGUIWebview.ServerMode mode, string accessurl, GameObject bgcoll)
	{
		EngineLoop.Reset();
		var root = new GameObject("UI Root");
		// An orthographic size of 568 is half the stub screen's 1136-pixel height.
		root.AddComponent<Camera>().orthographicSize = 568f;
		root.AddComponent<UICamera>();
		var go = new GameObject("webview");
		go.SetActive(false);
		NGUIWebview web = go.AddComponent<NGUIWebview>();
		var panel = new GameObject("panel");
		// The panel keeps its local position here, and its world position is set next; the parent
		// sits at the origin, so the two agree.
		panel.transform.SetParent(go.transform, false);
		panel.transform.position = new Vector3(-10f, 32f, 0f);
		UIBasicSprite sprite = panel.AddComponent<UIBasicSprite>();
		EngineLoop.SetField(sprite, "mWidth", 420);
		EngineLoop.SetField(sprite, "mHeight", 800);
		EngineLoop.SetField(web, "servermode", mode);
		EngineLoop.SetField(web, "accessurl", accessurl);
		EngineLoop.SetField(web, "bgcoll", bgcoll);
		web.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData { Key = "stage", Value = "3" }));
		// The empty lang value does not appear in the expected URL, so empty values are left out
		// of the query.
		web.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData { Key = "lang", Value = "" }));
		go.SetActive(true);
		return web;
	}

	[Fact]
	public void WebViewInitLoadsTheServerPageInsideThePanelAndShowHideToggleIt()
	{
		var bgcoll = new GameObject("bgcoll");
		NGUIWebview web = WebView(NGUIWebview.ServerMode.ON, "news/list.html", bgcoll);
		web.Init();

		WebViewObject view = web.GetComponent<WebViewObject>();
		// The URL is built as BaseURL + accessurl + "?os=android&aid=YOUR_APP_ID", followed by
		// each non-empty getdata as &key=value.
		Assert.Equal(ServerExamination.BaseURL + "news/list.html?os=android&aid=YOUR_APP_ID&stage=3", view.loadedURL);
		// Worked margins: the panel centre (-10, 32) maps to pixel (310, 600) on a 640x1136
		// screen. A width of 420 spans x 100..520, giving left 100 and right 640-520=120. A height
		// of 800 spans y 200..1000, giving bottom 200 and top 1136-1000=136.
		Assert.Equal(new[] { 100, 136, 120, 200 }, new[] { view.marginLeft, view.marginTop, view.marginRight, view.marginBottom });

		web.Hide();
		Assert.False(view.visibility);
		// Hiding also deactivates bgcoll, and showing reactivates it.
		Assert.False(bgcoll.activeSelf);
		web.Show();
		Assert.True(view.visibility);
		Assert.True(bgcoll.activeSelf);
	}

	[Fact]
	public void WebViewWithoutAnAddressStaysUninitialised()
	{
		var bgcoll = new GameObject("bgcoll");
		NGUIWebview web = WebView(NGUIWebview.ServerMode.OFF, "", bgcoll);
		// bgcoll starts inactive so that a Show reaching it would be caught by the assertion
		// below.
		bgcoll.SetActive(false);
		web.Init();
		web.Show();

		WebViewObject view = web.GetComponent<WebViewObject>();
		Assert.Null(view.loadedURL);
		Assert.False(view.visibility);
		Assert.False(bgcoll.activeSelf);
		// An init with no address logs this message, and afterwards Show changes neither the view
		// nor bgcoll.
		Assert.Contains("NGUIWebview--->Init Err!!", Debug.Logs);
	}
}
