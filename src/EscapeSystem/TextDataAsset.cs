using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// テキストデータ
	/// Every line the game shows, read from the data file on first use. Each line of the file is
	/// "type, calltag, sendspeed, text" separated by tabs; lines of the same pair follow one
	/// another in the order shown. Lines starting with # are notes.
	/// </summary>
	public class TextDataAsset : ScriptableObject
	{
		[Serializable]
		public class TextDataObj
		{
			public string text;
			/// <summary>
			/// Seconds per character when typed out.
			/// </summary>
			public float sendspeed;
		}

		[Serializable]
		public class TextData
		{
			public string type;
			public string calltag;
			public List<TextDataObj> dataobjs = new List<TextDataObj>();
		}

		/// <summary>
		/// Relative to the application's folder.
		/// </summary>
		[SerializeField]
		string datapath = "EscapeSystem/TextData.txt";

		List<TextData> datas;

		/// <summary>
		/// keys are the type and the calltag; null when the pair has no lines.
		/// </summary>
		public TextData GetTextData(params string[] keys)
		{
			if (datas == null)
			{
				Load();
			}
			return datas.FirstOrDefault(data => data.type == keys[0] && data.calltag == keys[1]);
		}

		void Load()
		{
			datas = new List<TextData>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, datapath)))
			{
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] cells = line.Split('\t');
				TextData data = datas.FirstOrDefault(elm => elm.type == cells[0] && elm.calltag == cells[1]);
				if (data == null)
				{
					data = new TextData { type = cells[0], calltag = cells[1] };
					datas.Add(data);
				}
				data.dataobjs.Add(new TextDataObj
				{
					sendspeed = float.Parse(cells[2], System.Globalization.CultureInfo.InvariantCulture),
					text = cells[3]
				});
			}
		}
	}
}
