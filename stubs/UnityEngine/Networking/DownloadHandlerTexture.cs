// Stand-in for UnityEngine.Networking.DownloadHandlerTexture (Unity engine): the body received, as a blank texture (no pixels).
namespace UnityEngine.Networking
{
	public class DownloadHandlerTexture : DownloadHandler
	{
		public Texture2D texture { get { return data == null ? null : new Texture2D(); } }

		public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
	}
}
