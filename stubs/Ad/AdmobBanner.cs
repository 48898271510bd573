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

		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed, OnAdLeavingApplication;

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
