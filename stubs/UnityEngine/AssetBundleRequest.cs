// Stand-in for UnityEngine.AssetBundleRequest (Unity engine): the load of an asset from a bundle.
namespace UnityEngine
{
	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset) { this.asset = asset; }

		public Object asset { get; }
	}
}
