// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation (Unity engine): a sent request a coroutine waits
// on; it is done on the first frame after the answer came.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

		public UnityWebRequest webRequest { get; }
	}
}
