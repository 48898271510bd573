// Stand-in for UniWebView 2.x's UniWebView: loads its url through the engine's web request (file:// or loopback only) and keeps whether it is shown; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
#pragma warning disable 0067
	// Raised only by a device's back button or by page scripts, which this stand-in has neither of.
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
#pragma warning restore 0067

	public string url;
	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public bool bouncesEnable;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	private const string MessageScheme = "uniwebview://";

	private readonly Dictionary<string, string> cache = new Dictionary<string, string>();
	private readonly Queue<Action> pending = new Queue<Action>();

	// What the host can see of the view: whether it is on screen.
	public bool isShowing { get; private set; }

	void Start()
	{
		if (loadOnStart)
		{
			Load();
		}
	}

	// The page arrives at once but, as on a device, the view reports it on its next frame.
	void Update()
	{
		while (pending.Count > 0)
		{
			pending.Dequeue()();
		}
	}

	public void Load()
	{
		string address = url;
		if (address != null && address.StartsWith(MessageScheme, StringComparison.Ordinal))
		{
			pending.Enqueue(() => RaiseMessage(new UniWebViewMessage(address)));
			return;
		}

		string page;
		string error = null;
		if (address == null || !cache.TryGetValue(address, out page))
		{
			page = null;
			if (string.IsNullOrEmpty(address))
			{
				error = "no url";
			}
			else
			{
				using (UnityWebRequest request = UnityWebRequest.Get(address))
				{
					request.SendWebRequest();
					if (request.isNetworkError || request.isHttpError)
					{
						error = request.error;
					}
					else
					{
						page = request.downloadHandler.text;
						cache[address] = page;
					}
				}
			}
		}
		pending.Enqueue(() => Complete(error));
	}

	public void Reload()
	{
		Load();
	}

	public void CleanCache()
	{
		cache.Clear();
	}

	public void Show()
	{
		isShowing = true;
	}

	public void Hide()
	{
		isShowing = false;
	}

	private void Complete(string error)
	{
		bool success = error == null;
		if (OnLoadComplete != null)
		{
			OnLoadComplete(this, success, error);
		}
		if (success && autoShowWhenLoadComplete)
		{
			Show();
		}
	}

	private void RaiseMessage(UniWebViewMessage message)
	{
		if (OnReceivedMessage != null)
		{
			OnReceivedMessage(this, message);
		}
	}
}
