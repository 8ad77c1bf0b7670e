// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle whose assets load as Resources' placeholders.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object LoadAsset(string name) { return Resources.Load(name); }

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			AssetBundleRequest request = new AssetBundleRequest(LoadAsset(name));
			request.Finish();
			return request;
		}
	}
}
