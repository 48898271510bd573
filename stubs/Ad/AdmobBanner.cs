// Stand-in for the AdMob banner component of the ad wrapper library and Google Mobile Ads' BannerView (no network).
using UnityEngine;
using AdSettings.Admob;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}
}

namespace Ad.Admob
{
	using GoogleMobileAds.Api;

	public class AdmobBanner : MonoBehaviour
	{
		public AdAdmobSettings.TestIDInfo TestIDs { get; private set; }
		public AdBaseBanner Settings { get; private set; }
		public BannerView Self { get; private set; }
		public bool IsShow { get; private set; }

		public void Init(AdAdmobSettings.TestIDInfo testids, AdBaseBanner banner)
		{
			TestIDs = testids;
			Settings = banner;
			Self = new BannerView();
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
