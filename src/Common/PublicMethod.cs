using System.Text;

public static class PublicMethod
{
	/// <summary>
	/// Joins every part with no separator: ("stage", 1, "_release") gives "stage1_release".
	/// </summary>
	public static string StringBuild(params object[] parts)
	{
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < parts.Length; i++)
		{
			builder.Append(parts[i]);
		}
		return builder.ToString();
	}

	/// <summary>
	/// mailtoの件名用。空白は"+"でなく"%20"、日本語はUTF-8の%表記になる
	/// </summary>
	public static string MyEscapeURL(string s)
	{
		return System.Uri.EscapeDataString(s);
	}
}
