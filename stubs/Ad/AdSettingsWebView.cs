// Stand-in for the ad wrapper library's web-view ad settings (namespace AdSettings.WebView).
using System;
using System.Collections.Generic;

namespace AdSettings.WebView
{
	[Serializable]
	public class AdWebViewSettings
	{
		public enum Gravity
		{
			CUSTOM,
			CENTER
		}

		[Serializable]
		public class Margin
		{
			public int left, top, right, bottom;

			public Margin(int left, int top, int right, int bottom)
			{
				SetMargin(left, top, right, bottom);
			}

			public int Left { get { return left; } }
			public int Top { get { return top; } }
			public int Right { get { return right; } }
			public int Bottom { get { return bottom; } }

			public void SetMargin(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}
		}

		[Serializable]
		public class BannerInfo
		{
			public string name;
			public Gravity gravity;
			public Margin margin = new Margin(0, 0, 0, 0);
		}

		[Serializable]
		public class IconInfo
		{
			public string name;
			public Margin margin = new Margin(0, 0, 0, 0);
		}

		public List<BannerInfo> top = new List<BannerInfo>();
		public List<BannerInfo> bottom = new List<BannerInfo>();
		public List<BannerInfo> rectangle = new List<BannerInfo>();
		public List<IconInfo> icon = new List<IconInfo>();

		public List<BannerInfo> GetTopBannerInfo { get { return top; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottom; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangle; } }
		public List<IconInfo> GetIconInfo { get { return icon; } }
	}
}
