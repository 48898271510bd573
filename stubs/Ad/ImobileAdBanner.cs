// Stand-in for the i-mobile banner component of the ad wrapper library (namespace Ad.Imobile; no network).
using System;
using UnityEngine;
using AdSettings.Imobile;

namespace Ad.Imobile
{
	public class ImobileAdBanner : MonoBehaviour
	{
		public event Action<string> OnImobileReady;
		public event Action<string> OnImobileShow;
		public event Action<string> OnImobileClick;
		public event Action<string> OnImobileClose;
		public event Action<string> OnImobileFaild;

		public AdImobileSettings Settings { get; private set; }
		public AdImobileSettings.AdInlineInfo Info { get; private set; }
		public bool IsRectangle { get; private set; }
		public bool IsShow { get; private set; }

		public void SetBannerSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			Settings = settings;
			Info = info;
			IsRectangle = false;
		}

		public void SetRectanSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			Settings = settings;
			Info = info;
			IsRectangle = true;
		}

		// Ready on the first frame, after the owner has subscribed.
		private void Start()
		{
			if (OnImobileReady != null) OnImobileReady(Info.GetCallTag);
		}

		public void Show()
		{
			IsShow = true;
			if (OnImobileShow != null) OnImobileShow(Info.GetCallTag);
		}

		public void Hide()
		{
			IsShow = false;
		}
	}
}
