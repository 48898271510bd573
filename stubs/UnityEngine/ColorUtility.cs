// Stand-in for the Unity engine's ColorUtility (no Unity here).
using System.Globalization;

namespace UnityEngine
{
	public static class ColorUtility
	{
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = default(Color);
			// Only #RRGGBB parses here; Unity also accepts short, alpha and named forms.
			if (htmlString == null || htmlString.Length != 7 || htmlString[0] != '#'
				|| !uint.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
			{
				return false;
			}
			color = new Color((v >> 16) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f, 1f);
			return true;
		}
	}
}
