// Stand-in for UnityEngine.Networking.UnityWebRequestTexture (Unity engine): a GET whose body becomes a texture.
namespace UnityEngine.Networking
{
	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null); }
	}
}
