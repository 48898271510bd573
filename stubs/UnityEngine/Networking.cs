// Stand-in for the Unity engine's web requests: reads file:// and loopback http addresses only (no Unity here).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public byte[] data { get; internal set; }

		public string text
		{
			get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); }
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();

		public string url { get; set; }

		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

		public string error { get; private set; }

		public long responseCode { get; private set; }

		public bool isNetworkError { get; private set; }

		public bool isHttpError
		{
			get { return responseCode >= 400; }
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest { url = uri };
		}

		/// <summary>Fetches at once; the operation is done when it is yielded.</summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				downloadHandler.data = Fetch(url, out long code);
				responseCode = code;
				if (code >= 400) error = "HTTP/1.1 " + code;
			}
			catch (Exception e) when (e is IOException || e is HttpRequestException || e is UnauthorizedAccessException || e is InvalidOperationException || e is UriFormatException || e is TaskCanceledException)
			{
				isNetworkError = true;
				error = e.Message;
			}
			return new UnityWebRequestAsyncOperation { isDone = true };
		}

		internal static byte[] Fetch(string address, out long code)
		{
			var uri = new Uri(address, UriKind.RelativeOrAbsolute);
			if (!uri.IsAbsoluteUri || uri.IsFile)
			{
				code = 200;
				return File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : address);
			}
			// Remote hosts are refused here and reported as a network error, whereas Unity would
			// send the request over the network.
			if (!uri.IsLoopback) throw new InvalidOperationException("Cannot connect to destination host " + uri.Host);
			using (HttpResponseMessage r = client.GetAsync(uri).GetAwaiter().GetResult())
			{
				code = (long)r.StatusCode;
				return r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
		}

		public void Dispose()
		{
		}
	}
}
