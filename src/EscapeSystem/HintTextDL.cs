using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/Hint/HintTextDL")]
	/// ヒント文章のダウンロード
	/// Each path is a file of the hint folder on the studio's server (ServerExamination.BaseURL);
	/// each line of it is "key, text" separated by a tab, the keys being "hint_NN" and
	/// "answer_NN" (NN the stage in two digits).
	/// </summary>
	[AddComponentMenu("EscapeSystem/Hint/HintTextDL")]
	public class HintTextDL : MonoBehaviour
	{
		const string hintfolder = "hint/";

		//<key,text>
		Dictionary<string, string> datas = new Dictionary<string, string>();

		/// <summary>
		/// Starts the download at once; yield the result to wait for it.
		/// </summary>
		public Coroutine Init(string[] paths)
		{
			return CoroutineCommon.Start(IDownload(0, paths));
		}

		/// <summary>
		/// As Init(paths), and then "hint" and "answer" give the texts of stage stageid.
		/// </summary>
		public Coroutine Init(int stageid, string[] paths)
		{
			return CoroutineCommon.Start(IDownload(stageid, paths));
		}

		/// <summary>
		/// Empty when the key was not downloaded.
		/// </summary>
		public string GetData(string key)
		{
			string text;
			return datas.TryGetValue(key, out text) ? text : string.Empty;
		}

		IEnumerator IDownload(int stageid, string[] paths)
		{
			foreach (string path in paths)
			{
				UnityWebRequest request = UnityWebRequest.Get(PublicMethod.StringBuild(ServerExamination.BaseURL, hintfolder, path));
				yield return request.SendWebRequest();
				if (request.isNetworkError || request.isHttpError)
				{
					Debug.LogWarning("HintTextDL: " + request.url + " " + request.error);
					continue;
				}
				foreach (string line in request.downloadHandler.text.Split('\n'))
				{
					string[] cells = line.TrimEnd('\r').Split('\t');
					if (cells.Length >= 2)
					{
						datas[cells[0]] = cells[1];
					}
				}
			}
			if (stageid > 0)
			{
				datas["hint"] = GetData(PublicMethod.StringBuild("hint_", stageid.ToString("d2")));
				datas["answer"] = GetData(PublicMethod.StringBuild("answer_", stageid.ToString("d2")));
			}
		}
	}
}
