// Stand-in for UnityEngine.Ping (Unity engine): a real ICMP echo to the address, running in the background.
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Ping
	{
		private const int TIMEOUT_MS = 2000;

		private readonly Task<PingReply> _reply;

		public Ping(string address)
		{
			_reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address, TIMEOUT_MS);
		}

		public bool isDone
		{
			get { return _reply.IsCompleted; }
		}

		public int time
		{
			get { return isDone && _reply.Status == TaskStatus.RanToCompletion && _reply.Result.Status == IPStatus.Success ? (int)_reply.Result.RoundtripTime : -1; }
		}
	}
}
