// Stand-in for the studio's server switch (ServerExamination): the base address of the local server stand-in.
using System;
using System.IO;

public static class ServerExamination
{
	/// <summary>
	/// Environment variable giving the server's address: a folder path, a file:// folder or a loopback http address.
	/// </summary>
	public const string AddressVariable = "ESCAPE_SERVER_URL";

	private static string baseurl;

	/// <summary>
	/// Ends in "/". Defaults to the variable, else to the Server folder shipped next to the assembly; null restores the default.
	/// </summary>
	public static string BaseURL
	{
		get
		{
			if (baseurl == null)
			{
				string address = Environment.GetEnvironmentVariable(AddressVariable);
				if (string.IsNullOrEmpty(address)) address = Path.Combine(AppContext.BaseDirectory, "Server");
				if (!address.Contains("://")) address = new Uri(Path.GetFullPath(address)).AbsoluteUri;
				baseurl = address.EndsWith("/") ? address : address + "/";
			}
			return baseurl;
		}
		set { baseurl = value; }
	}
}
