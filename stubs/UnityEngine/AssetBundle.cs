// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle whose assets load as Resources' placeholders (a text
// file's name as a TextAsset, as Unity imports it).
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly string[] TextExtensions = { ".bytes", ".txt", ".xml", ".json", ".csv" };

		public Object LoadAsset(string name)
		{
			return Resources.Load(name, Array.IndexOf(TextExtensions, Path.GetExtension(name).ToLowerInvariant()) >= 0 ? typeof(TextAsset) : typeof(Object));
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			AssetBundleRequest request = new AssetBundleRequest(LoadAsset(name));
			request.Finish();
			return request;
		}
	}
}
