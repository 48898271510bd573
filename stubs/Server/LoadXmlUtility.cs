// Stand-in for the studio's config loader (LoadXmlUtility): reads config.xml from ServerExamination.BaseURL into Act.ActData.
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Networking;

public static class LoadXmlUtility
{
	public const string ConfigFile = "config.xml";

	/// <summary>
	/// Reads the config; without isreload a config already read is kept. A failed read keeps the old values.
	/// </summary>
	public static IEnumerator ILoad(bool isreload)
	{
		if (Act.ActData.IsLoaded && !isreload) yield break;

		UnityWebRequest request = UnityWebRequest.Get(ServerExamination.BaseURL + ConfigFile);
		yield return request.SendWebRequest();
		if (request.isNetworkError || request.isHttpError)
		{
			Debug.LogWarning("LoadXmlUtility--->" + request.error);
			yield break;
		}

		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (XElement data in XDocument.Parse(request.downloadHandler.text).Root.Elements("data"))
		{
			values[(string)data.Attribute("key")] = data.Value;
		}
		Act.ActData.Set(values);
	}
}
