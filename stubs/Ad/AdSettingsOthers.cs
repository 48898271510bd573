// Stand-in for the ad wrapper library's Zucks, i-mobile, AdMob and fluct settings (namespaces AdSettings.*).
using System;
using System.Collections.Generic;

namespace AdSettings.Zucks
{
	[Serializable]
	public class AdZucksSettings
	{
		[Serializable]
		public class BannerInfo
		{
			public string name;
		}

		public List<BannerInfo> top = new List<BannerInfo>();
		public List<BannerInfo> bottom = new List<BannerInfo>();
		public List<BannerInfo> rectangle = new List<BannerInfo>();

		public List<BannerInfo> GetTopBannerInfo { get { return top; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottom; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangle; } }
	}
}

namespace AdSettings.Imobile
{
	[Serializable]
	public class AdImobileSettings
	{
		[Serializable]
		public class AdInlineInfo
		{
			public string calltag;

			public string GetCallTag { get { return calltag; } }
		}

		public List<AdInlineInfo> top = new List<AdInlineInfo>();
		public List<AdInlineInfo> bottom = new List<AdInlineInfo>();
		public List<AdInlineInfo> rectangle = new List<AdInlineInfo>();

		public List<AdInlineInfo> GetTopBannerInfo { get { return top; } }
		public List<AdInlineInfo> GetBottomBannerInfo { get { return bottom; } }
		public List<AdInlineInfo> GetRectanInfo { get { return rectangle; } }
	}
}

namespace AdSettings.Admob
{
	[Serializable]
	public class AdBaseBanner
	{
		public string calltag;

		public string GetCallTag { get { return calltag; } }
	}

	[Serializable]
	public class AdAdmobSettings
	{
		[Serializable]
		public class TestIDInfo
		{
		}

		public TestIDInfo testid = new TestIDInfo();
		public List<AdBaseBanner> top = new List<AdBaseBanner>();
		public List<AdBaseBanner> bottom = new List<AdBaseBanner>();
		public List<AdBaseBanner> rectangle = new List<AdBaseBanner>();

		public TestIDInfo GetTestIDInfo { get { return testid; } }
		public List<AdBaseBanner> GetTopBannerInfo { get { return top; } }
		public List<AdBaseBanner> GetBottomBannerInfo { get { return bottom; } }
		public List<AdBaseBanner> GetRectangleInfo { get { return rectangle; } }
	}
}

namespace AdSettings.Fluct
{
	[Serializable]
	public class AdBanner
	{
		public string calltag;

		public string GetCallTag { get { return calltag; } }
	}

	[Serializable]
	public class AdFluctSettings
	{
		public List<AdBanner> 上段バナー = new List<AdBanner>();
		public List<AdBanner> 下段バナー = new List<AdBanner>();
		public List<AdBanner> レクタングル = new List<AdBanner>();
	}
}
