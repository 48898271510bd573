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
#pragma warning disable 0067
		public event Action<string> OnImobileClick;
		public event Action<string> OnImobileClose;
		public event Action<string> OnImobileFaild;
#pragma warning restore 0067

		public AdImobileSettings.AdInlineInfo Info { get; private set; }

		public void SetBannerSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			Info = info;
		}

		public void SetRectanSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			Info = info;
		}

		// Ready on the first frame, after the owner has subscribed.
		private void Start()
		{
			if (OnImobileReady != null) OnImobileReady(Info.GetCallTag);
		}

		public void Show()
		{
			if (OnImobileShow != null) OnImobileShow(Info.GetCallTag);
		}

		public void Hide()
		{
		}
	}
}
