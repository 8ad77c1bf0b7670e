// Stand-in for Neptune.WebSocket.WebSocketStatusCodes (the WebSocket client the matching socket uses): close codes.
namespace Neptune.WebSocket
{
	public enum WebSocketStatusCodes
	{
		NormalClosure = 1000,
		ClosedAbnormally = 1006
	}
}
