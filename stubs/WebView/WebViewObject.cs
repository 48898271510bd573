// Stand-in for the unity-webview plug-in's WebViewObject (the project's copy, with LoadURLWithData): records what it is given; nothing is loaded or drawn.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> onJS;

	public int marginLeft { get; private set; }
	public int marginTop { get; private set; }
	public int marginRight { get; private set; }
	public int marginBottom { get; private set; }
	public string loadedURL { get; private set; }
	public bool visibility { get; private set; }

	public void Init(Action<string> cb)
	{
		onJS = cb;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	// A page address must be absolute; anything else throws, as a malformed address does on a device.
	public void LoadURLWithData(string url)
	{
		new Uri(url, UriKind.Absolute);
		loadedURL = url;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}

	// What a page's script reaches through the native side.
	public void CallFromJS(string message)
	{
		if (onJS != null)
		{
			onJS(message);
		}
	}
}
