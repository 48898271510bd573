// Stand-in for the ad wrapper library's nend settings (namespace AdSettings.Nend).
using System;
using System.Collections.Generic;

namespace AdSettings.Nend
{
	[Serializable]
	public class AdNendSettings
	{
		public enum BannerChangeType
		{
			News,
			BOTTOM,
			BOTTOM_UP
		}

		public enum BannerSize
		{
			SIZE_320x50,
			SIZE_300x250
		}

		[Serializable]
		public class OSInfo
		{
			public string apikey;
			public int spotid;

			public string GetApiKey { get { return apikey; } }
			public int GetSpotID { get { return spotid; } }
		}

		[Serializable]
		public class Margin
		{
			public int left, top, right, bottom;
		}

		[Serializable]
		public class AdBannerInfo
		{
			public string calltag;
			public BannerChangeType changetype;
			public BannerSize size;
			public int gravity;
			public OSInfo os = new OSInfo();
			public Margin margin = new Margin();

			public string GetCallTag { get { return calltag; } }
			public BannerChangeType GetChangeType { get { return changetype; } }
			public BannerSize GetBannerSize { get { return size; } }
			public int GetBitGravity { get { return gravity; } }
			public OSInfo GetOSInfo { get { return os; } }
			public Margin GetMargin { get { return margin; } }
		}

		public List<AdBannerInfo> top = new List<AdBannerInfo>();
		public List<AdBannerInfo> bottom = new List<AdBannerInfo>();
		public List<AdBannerInfo> rectangle = new List<AdBannerInfo>();

		public List<AdBannerInfo> GetTopBannerInfo { get { return top; } }
		public List<AdBannerInfo> GetBottomBannerInfo { get { return bottom; } }
		public List<AdBannerInfo> GetRectanInfo { get { return rectangle; } }
	}

	/// <summary>
	/// The ad code (api key and spot id) one banner uses.
	/// </summary>
	public class CacheIntCode
	{
		public string apikey;
		public int spotid;
	}
}
