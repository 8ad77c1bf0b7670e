// Stand-in for UnityEngine.Networking.DownloadHandler (Unity engine): the body received.
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public byte[] data { get; internal set; }
		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
	}
}
