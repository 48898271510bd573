/*
 * Loads asset bundles on a singleton that survives scene changes. Callers start the work with
 * AysncLoad. It points the bundle manager at a fixed URL and loads the manifest, then loads each
 * entry listed in the serialized data object and stores the result back into it, updating the
 * optional progress bar. GetAsset and GetAssetBundleTag read that same data object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;

namespace GameExtention
{
	public class AssetBundleUtility : Singleton<AssetBundleUtility> {
#pragma warning disable 0649
		[SerializeField]
		private DLProgressBar dlprogressbar;
		[SerializeField]
		private AssetBundleData data;
#pragma warning restore 0649

		public static bool IsLoaded {get; private set;}

		void Awake()
		{
			// Only an instance that CheckInstance accepts is renamed and kept across scene loads.
			if(CheckInstance())
			{
				gameObject.name = "AssetBundleUtility";
				DontDestroyOnLoad (gameObject);
			}
		}

		public static Coroutine AysncLoad()
		{
			return Instance._Init ();
		}

		public static Object GetAsset(string assettag)
		{
			return Instance._GetAsset (assettag);
		}

		public static string GetAssetBundleTag(string filename)
		{
			return Instance._GetAssetBundleTag (filename);
		}

		private Coroutine _Init()
		{
			return StartCoroutine(IInit());
		}

		IEnumerator IInit()
        {
			// A call after a finished load returns at once without touching the bundle manager.
			if (IsLoaded) {
				Debug.Log ("アセットバンドルの読み込みは既に終了しています。");
				yield break;
			}

			string bundleurl = PublicMethod.StringBuild ("https://games.example/", "bride", "/import/AssetBundles/");
			AssetBundleManager.SetSourceAssetBundleURL (bundleurl);
			AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize ();
			yield return request;

			if (request != null)
			{
				// Assets are loaded only when the manifest operation's Update returns false.
				// Otherwise only the progress bar is closed, and IsLoaded stays false.
				if (!request.Update())
				{
					yield return StartCoroutine (ILoadAsset());
				} else if(dlprogressbar != null)
				{
					yield return dlprogressbar.ProgressEnd ();
				}
			}

			yield return null;
        }

		private string _GetAssetBundleTag(string filename)
		{
			return data.GetAssetBundleTag (filename);
		}

		private Object _GetAsset(string assettag)
		{
			return data.GetAsset (assettag);
		}
			
		IEnumerator ILoadAsset()
		{
			if (dlprogressbar != null) {
				dlprogressbar.IsActive = true;
			}

			for (int i = 0; i < data.GetDataCount; i++) {
				ABDataObj abdata = data.GetData (i);
				AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync (abdata.GetABTag, abdata.GetFileName, typeof(Object));
				yield return request;
				// Each asset is stored under the entry's sprite name, not its file name.
				data.AddData (abdata.GetSpriteName, request.GetAsset<Object> ());
				if (dlprogressbar != null) {
					// Progress counts finished entries, so after the third of ten it reports 3 of
					// 10.
					dlprogressbar.ProgressUpdate (i + 1, data.GetDataCount);
				}
			}

			IsLoaded = true;

			if (dlprogressbar != null) {
				yield return dlprogressbar.ProgressEnd ();
			}
		}
    }
}
