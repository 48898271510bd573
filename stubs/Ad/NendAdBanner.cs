// Stand-in for nend's banner component and error arguments, with the wrapper's SetSettings (no network).
using System;
using UnityEngine;
using AdSettings.Nend;

namespace NendUnityPlugin.Common
{
	public class NendAdErrorEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAdBanner : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
#pragma warning disable 0067
		public event EventHandler AdClicked;
		public event EventHandler AdBacked;
#pragma warning restore 0067

		public string ApiKey { get; private set; }
		public int SpotID { get; private set; }
		public bool IsShow { get; private set; }

		public void SetSettings(AdNendSettings.AdBannerInfo info)
		{
			ApiKey = info.GetOSInfo.GetApiKey;
			SpotID = info.GetOSInfo.GetSpotID;
		}

		public void SetSettings(AdNendSettings.AdBannerInfo info, bool ischange, CacheIntCode codes)
		{
			SetSettings(info);
			if (ischange)
			{
				ApiKey = codes.apikey;
				SpotID = codes.spotid;
			}
		}

		// Loads on the first frame, after the owner has subscribed to the events.
		private void Start()
		{
			// In this stub the outcome depends only on an ad code being set, and the events fire
			// at once in Start; nend's banner reports them later, once its network load ends.
			if (string.IsNullOrEmpty(ApiKey) || SpotID <= 0)
			{
				if (AdFailedToReceive != null) AdFailedToReceive(this, new NendAdErrorEventArgs { Message = "no ad code for " + name });
				return;
			}
			if (AdReceived != null) AdReceived(this, EventArgs.Empty);
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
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
