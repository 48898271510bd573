// Stand-in for the Unity engine's ColorUtility (no Unity here).
using System.Globalization;

namespace UnityEngine
{
	public static class ColorUtility
	{
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = default(Color);
			if (string.IsNullOrEmpty(htmlString))
			{
				return false;
			}
			if (htmlString[0] != '#')
			{
				switch (htmlString.ToLowerInvariant())
				{
					case "red": color = Color.red; return true;
					case "green": color = new Color(0f, 128f / 255f, 0f, 1f); return true;
					case "blue": color = Color.blue; return true;
					case "white": color = Color.white; return true;
					case "black": color = Color.black; return true;
					case "yellow": color = new Color(1f, 1f, 0f, 1f); return true;
					case "cyan": case "aqua": color = new Color(0f, 1f, 1f, 1f); return true;
					case "magenta": case "fuchsia": color = new Color(1f, 0f, 1f, 1f); return true;
					case "grey": case "gray": color = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1f); return true;
					default: return false;
				}
			}
			string hex = htmlString.Substring(1);
			if (hex.Length == 3 || hex.Length == 4)
			{
				var wide = new System.Text.StringBuilder();
				foreach (char c in hex)
				{
					wide.Append(c).Append(c);
				}
				hex = wide.ToString();
			}
			if (hex.Length == 6)
			{
				hex += "FF";
			}
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
			{
				return false;
			}
			color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
			return true;
		}
	}
}
