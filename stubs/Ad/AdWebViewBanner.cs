// Stand-in for the ad wrapper library's web-view banner and icon components (namespace Ad.WebView; no network).
using UnityEngine;
using AdSettings.WebView;

namespace Ad.WebView
{
	public class AdWebViewBanner : MonoBehaviour
	{
		public AdWebViewSettings.BannerInfo Settings { get; private set; }
		public bool IsRectangle { get; private set; }
		public bool IsShow { get; private set; }

		public void BannerInit(AdWebViewSettings.BannerInfo info)
		{
			Settings = info;
			IsRectangle = false;
		}

		public void RectangleInit(AdWebViewSettings.BannerInfo info)
		{
			Settings = info;
			IsRectangle = true;
		}

		public void Show()
		{
			IsShow = true;
		}

		public void Hide()
		{
			IsShow = false;
		}
	}

	public class AdWebViewIcon : MonoBehaviour
	{
		public AdWebViewSettings.IconInfo Settings { get; private set; }
		public bool IsShow { get; private set; }

		public void Init(AdWebViewSettings.IconInfo info)
		{
			Settings = info;
		}

		public void Show()
		{
			IsShow = true;
		}

		public void Hide()
		{
			IsShow = false;
		}
	}
}
