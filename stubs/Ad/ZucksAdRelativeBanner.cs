// Stand-in for Zucks' relative banner component (namespace Ad.Zucks; no network).
using System;
using UnityEngine;
using AdSettings.Zucks;

namespace Ad.Zucks
{
	public class ZucksAdRelativeBanner : MonoBehaviour
	{
		public event EventHandler OnReceiveAd;
		public event EventHandler OnTapAd;
		public event EventHandler OnFailAd;

		public AdZucksSettings.BannerInfo Settings { get; private set; }
		public bool IsShow { get; private set; }

		public void Init(AdZucksSettings.BannerInfo info)
		{
			Settings = info;
		}

		// Receives its ad on the first frame, after the owner has subscribed.
		private void Start()
		{
			if (OnReceiveAd != null) OnReceiveAd(this, EventArgs.Empty);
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
