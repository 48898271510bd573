// Stand-in for Zucks' relative banner component (namespace Ad.Zucks; no network).
using System;
using UnityEngine;
using AdSettings.Zucks;

namespace Ad.Zucks
{
	public class ZucksAdRelativeBanner : MonoBehaviour
	{
		public event EventHandler OnReceiveAd;
#pragma warning disable 0067
		public event EventHandler OnTapAd;
		public event EventHandler OnFailAd;
#pragma warning restore 0067

		public void Init(AdZucksSettings.BannerInfo info)
		{
		}

		// Receives its ad on the first frame, after the owner has subscribed.
		private void Start()
		{
			if (OnReceiveAd != null) OnReceiveAd(this, EventArgs.Empty);
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}
	}
}
