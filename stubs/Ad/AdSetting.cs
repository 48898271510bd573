// Stand-in for the ad wrapper library's AdSetting: the serialized per-network ad settings a scene gives the AdManager.
using System;
using UnityEngine;
using AdSettings.Nend;
using AdSettings.Imobile;
using AdSettings.WebView;
using AdSettings.Zucks;
using AdSettings.Admob;
using AdSettings.Fluct;

[Serializable]
public class AdSetting
{
	public AdNendSettings nend = new AdNendSettings();
	public AdImobileSettings imobile = new AdImobileSettings();
	public AdWebViewSettings webview = new AdWebViewSettings();
	public AdZucksSettings zucks = new AdZucksSettings();
	public AdAdmobSettings admob = new AdAdmobSettings();
	public AdFluctSettings fluct = new AdFluctSettings();

	public AdNendSettings GetNendInfo { get { return nend; } }
	public AdImobileSettings GetImobileInfo { get { return imobile; } }
	public AdWebViewSettings GetWebViewInfo { get { return webview; } }
	public AdZucksSettings GetZucksInfo { get { return zucks; } }
	public AdAdmobSettings GetAdmobInfo { get { return admob; } }
	public AdFluctSettings GetFluctInfo { get { return fluct; } }
}
