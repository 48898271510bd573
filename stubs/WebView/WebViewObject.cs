// Stand-in for the unity-webview plug-in's WebViewObject (the project's copy, with LoadURLWithData): records what it is given; nothing is loaded or drawn.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public int marginLeft { get; private set; }
	public int marginTop { get; private set; }
	public int marginRight { get; private set; }
	public int marginBottom { get; private set; }
	public string loadedURL { get; private set; }
	public bool visibility { get; private set; }

	public void Init(Action<string> cb)
	{
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void LoadURLWithData(string url)
	{
		loadedURL = url;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}
}
