// Stand-in for the ad wrapper library's web-view banner and icon components (namespace Ad.WebView; no network).
using UnityEngine;
using AdSettings.WebView;

namespace Ad.WebView
{
	public class AdWebViewBanner : MonoBehaviour
	{
		public bool IsShow { get; private set; }

		public void BannerInit(AdWebViewSettings.BannerInfo info)
		{
		}

		public void RectangleInit(AdWebViewSettings.BannerInfo info)
		{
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
		public void Init(AdWebViewSettings.IconInfo info)
		{
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}
	}
}
