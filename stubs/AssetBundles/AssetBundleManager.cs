// Stand-in for Unity's AssetBundleManager sample: reads the bundle manifest and the bundles' asset files from a local folder or file:// address that a setting gives; no network.
using System;
using System.IO;

namespace AssetBundles
{
	public static class AssetBundleManager
	{
		// The host's setting: the folder (or file:// address) that stands in for the game's bundle server.
		public static string LocalSourceURL;

		// The manifest's file name inside that folder.
		public static string ManifestName = "AssetBundles";

		// The address the game asked for; it is only recorded, never contacted.
		public static string BaseDownloadingURL { get; private set; }

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			BaseDownloadingURL = absolutePath;
		}

		public static AssetBundleLoadManifestOperation Initialize()
		{
			return new AssetBundleLoadManifestOperation(SourcePath(ManifestName));
		}

		// The asset's file in its bundle's folder under the source; whatever the type asked, the asset is a plain engine object.
		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			return new AssetBundleLoadAssetOperation(SourcePath(assetBundleName, assetName));
		}

		// null when neither the setting nor the game's address is local.
		private static string SourcePath(params string[] names)
		{
			string source = !string.IsNullOrEmpty(LocalSourceURL) ? LocalSourceURL : BaseDownloadingURL;
			if (string.IsNullOrEmpty(source))
			{
				return null;
			}
			Uri uri;
			if (Uri.TryCreate(source, UriKind.Absolute, out uri) && !uri.IsFile)
			{
				return null;
			}
			return Path.Combine(uri != null ? uri.LocalPath : source, Path.Combine(names));
		}
	}
}
