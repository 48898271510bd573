// Stand-in for the ad wrapper library's auto-show settings (namespace Ad.AutoShow); only declared by AdManager.
using System;

namespace Ad.AutoShow
{
	[Serializable]
	public class AdAutoShowSetting
	{
	}
}
