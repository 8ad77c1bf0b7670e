// Stand-in for Neptune.WebSocket.WebSocketStates (the WebSocket client the matching socket uses): connection state.
namespace Neptune.WebSocket
{
	public enum WebSocketStates
	{
		Connecting,
		Open,
		Closing,
		Closed
	}
}
