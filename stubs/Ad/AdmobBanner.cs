// Stand-in for the AdMob banner component of the ad wrapper library and Google Mobile Ads' BannerView (no network).
using System;
using System.Collections.Generic;
using UnityEngine;
using AdSettings.Admob;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		/// <summary>
		/// The views made and not destroyed, oldest first.
		/// </summary>
		public static readonly List<BannerView> Views = new List<BannerView>();

		static BannerView()
		{
			EngineLoop.Resetting += Views.Clear;
		}

#pragma warning disable 0067
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
#pragma warning restore 0067

		public bool IsShow { get; private set; }

		public BannerView()
		{
			Views.Add(this);
		}

		public void Show()
		{
			IsShow = true;
		}

		public void Hide()
		{
			IsShow = false;
		}

		public void Destroy()
		{
			Views.Remove(this);
		}
	}
}

namespace Ad.Admob
{
	using GoogleMobileAds.Api;

	public class AdmobBanner : MonoBehaviour
	{
		public BannerView Self { get; private set; }

		public void Init(AdAdmobSettings.TestIDInfo testids, AdBaseBanner banner)
		{
			Self = new BannerView();
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}
	}
}
