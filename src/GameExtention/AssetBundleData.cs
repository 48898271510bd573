/*
 * Keeps two lookups. One is a serialized list pairing an asset bundle tag with a sprite name,
 * filled by SetABData and searched by sprite name. The other is an in-memory map of objects keyed
 * by string, filled by AddData and read by GetAsset.
 */
using UnityEngine;
using System.Collections.Generic;//リスト使用に必要
using System.Linq;//リストの検索に必要

namespace GameExtention
{
	/// <summary>
	/// AssetBundle用のデータ
	/// コンポーネントタグ名とファイルネーム
	/// ついでだから協力すると便利かもだからタグつけとこ
	/// </summary> 
	[System.Serializable]
	public class ABDataObj
	{
		[SerializeField] string abtag;
		[SerializeField] string spritename;

		public
		ABDataObj (string _abtag, string _spritename)
		{
			abtag = _abtag;
			spritename = _spritename;
		}

		public
		string GetABTag {
			get{ return abtag; }
		}

		public
		string GetSpriteName {
			get{ return spritename; }
		}

		public
		string GetFileName {
			// Built from the sprite name plus the .png extension.
			get{ return PublicMethod.StringBuild (spritename, ".png"); }
		}

	}

	/// <summary>
	/// AssetBundleへ格納するデータ
	/// インスペクタから格納するとアタッチんときめんどいんで
	/// </summary>
	public class AssetBundleData : ScriptableObject
	{
		[SerializeField]
		List<ABDataObj> abdatas = new List<ABDataObj> ();

		/// <summary>
		/// Unity does not serialize Dictionary fields, so this map starts empty and lives only in
		/// memory.
		/// </summary>
		Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public
		AssetBundleData ()
		{
			
		}

		/// <summary>
		/// AssetBundleデータの要素数を取得
		/// </summary>
		/// <value>The get data count.</value>
		public
		int GetDataCount {
			get{ if (abdatas == null) {
					return 0;
				}
				return abdatas.Count;
			}
		}

		public
		ABDataObj GetData (int index)
		{
			// An index outside 0 to GetDataCount minus one throws from the list indexer.
			return abdatas [index];
		}

		/// <summary>
		/// 内容の初期化
		/// </summary>
		public
		void EditorClear ()
		{
			abdatas.Clear ();
		}

		public
		void Init ()
		{
		}

		/// <summary>
		/// AssetBundleデータを格納
		/// </summary>
		public
		void
		SetABData (string abtag, string spritename)
		{
			abdatas.Add (new ABDataObj (abtag, spritename));
		}

		public
		void AddData (string key, Object value)
		{
			// Assigning through the indexer replaces any earlier object under the same key instead
			// of throwing.
			assets [key] = value;
		}

		//////////////////
		//アセットから受け取ろう
	
		/// <summary>
		/// 格納してあるAssetBundleデータをアセット名から検索して取得
		/// </summary>
		public string GetAssetBundleTag (string filename)
		{
			
			// Scans the list in order and takes the first pair whose sprite name matches. With no
			// match, the result is an empty string.
			ABDataObj elm = abdatas.Where (element => element.GetSpriteName == filename).FirstOrDefault ();
			return elm != null ? elm.GetABTag : string.Empty;
		}

		/// <summary>
		/// 格納してあるオブジェクトデータをタグから検索して取得
		/// </summary>
		public Object GetAsset (string assettag)
		{
			Object asset;
			// Returns null instead of throwing when the key is absent.
			return assets.TryGetValue (assettag, out asset) ? asset : null;
		}

	}
}
