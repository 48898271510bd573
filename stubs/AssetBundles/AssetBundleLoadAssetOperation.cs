// Stand-in for the AssetBundleManager sample's asset operation: a yieldable read of one asset's file from its bundle's local folder.
using System.Collections;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadAssetOperation : IEnumerator
	{
		private readonly string path;
		private Object asset;

		internal AssetBundleLoadAssetOperation(string path)
		{
			this.path = path;
		}

		public object Current
		{
			get { return null; }
		}

		// Reads the file at once: the asset is an engine object named after it, or null when there is no such file.
		public bool MoveNext()
		{
			asset = path != null && File.Exists(path) ? new Object { name = Path.GetFileNameWithoutExtension(path) } : null;
			return false;
		}

		public void Reset()
		{
		}

		public T GetAsset<T>() where T : Object
		{
			return asset as T;
		}
	}
}
