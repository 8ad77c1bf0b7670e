// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle whose assets load as Resources' placeholders, each of
// the type Unity imports its file as (a text file as a TextAsset, an image as a Texture2D, a story script as Naninovel's
// ScriptAsset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly Dictionary<string, Type> ImportedTypes = new Dictionary<string, Type>
		{
			{ ".bytes", typeof(TextAsset) }, { ".txt", typeof(TextAsset) }, { ".xml", typeof(TextAsset) }, { ".json", typeof(TextAsset) },
			{ ".csv", typeof(TextAsset) }, { ".png", typeof(Texture2D) }, { ".jpg", typeof(Texture2D) }, { ".nani", typeof(Naninovel.ScriptAsset) },
		};

		public Object LoadAsset(string name)
		{
			Type type;
			return Resources.Load(name, ImportedTypes.TryGetValue(Path.GetExtension(name).ToLowerInvariant(), out type) ? type : typeof(Object));
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			AssetBundleRequest request = new AssetBundleRequest(LoadAsset(name));
			request.Finish();
			return request;
		}
	}
}
