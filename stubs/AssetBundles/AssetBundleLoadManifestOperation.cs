// Stand-in for the AssetBundleManager sample's manifest operation: a yieldable read of the local manifest file.
using System.Collections;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadManifestOperation : IEnumerator
	{
		private readonly string path;
		private bool done;
		private string[] bundles;

		internal AssetBundleLoadManifestOperation(string path)
		{
			this.path = path;
		}

		public object Current
		{
			get { return null; }
		}

		// A coroutine waits on the operation until the manifest has been read or has failed.
		public bool MoveNext()
		{
			Update();
			return !done;
		}

		public void Reset()
		{
		}

		// Reads the manifest on its first call; true while there is no manifest (still to read, or failed), false once it is loaded.
		public bool Update()
		{
			if (!done)
			{
				done = true;
				if (path == null)
				{
					Debug.LogError("AssetBundleManager: the source is not a local folder or file:// address");
				}
				else if (!File.Exists(path))
				{
					Debug.LogError("AssetBundleManager: no manifest at " + path);
				}
				else
				{
					bundles = File.ReadAllLines(path);
				}
			}
			return bundles == null;
		}
	}
}
