// Stand-in for the studio's promotion page (ActPackage): loads its page from the server stand-in's address.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class ActPackage : MonoBehaviour
{
	/// <summary>
	/// Page address relative to ServerExamination.BaseURL; empty when there is no promotion to show.
	/// </summary>
	[SerializeField] private string page = null;

	public Action<bool> OnUniWebComplete;

	public bool IsShow { get; private set; }

	public bool EnableDisplay()
	{
		return !string.IsNullOrEmpty(page);
	}

	public void LoadUniWebView()
	{
		StartCoroutine(ILoad());
	}

	private IEnumerator ILoad()
	{
		UnityWebRequest request = UnityWebRequest.Get(ServerExamination.BaseURL + page);
		yield return request.SendWebRequest();
		bool success = !request.isNetworkError && !request.isHttpError;
		IsShow = success;
		if (OnUniWebComplete != null) OnUniWebComplete(success);
	}

	public void Close()
	{
		IsShow = false;
	}
}
