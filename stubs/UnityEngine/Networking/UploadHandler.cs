// Stand-in for UnityEngine.Networking.UploadHandler (Unity engine): the body to send.
namespace UnityEngine.Networking
{
	public class UploadHandler
	{
		public byte[] data { get; protected set; }
	}
}
