// Stand-in for Neptune.WebSocket.WebSocket (the WebSocket client the matching socket uses): a real client over
// System.Net.WebSockets whose open, message, binary, error and close events run on the main thread each frame. While
// it connects or listens, the engine loop's frames wait on it, so the game's timeouts count real time.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Neptune.WebSocket
{
	public class WebSocket
	{
		private readonly ClientWebSocket _socket = new ClientWebSocket();
		private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		private readonly byte[] _buffer = new byte[8192];
		private int _run;

		public event Action<WebSocket> OnOpen;
		public event Action<WebSocket, string> OnMessage;
		public event Action<WebSocket, byte[]> OnBinary;
		public event Action<WebSocket, Exception> OnError;
		public event Action<WebSocket, bool, WebSocketStatusCodes, string> OnClose;

		public WebSocketStates State { get; private set; } = WebSocketStates.Closed;
		public string pingHost { get; private set; }

		public void Open(string url)
		{
			var uri = new Uri(url);
			pingHost = uri.Host;
			State = WebSocketStates.Connecting;
			WebSocketDispatcher.Ensure();
			_run = WebSocketDispatcher.Run;
			Track(Connect(uri));
		}

		public void Send(string message)
		{
			if (State != WebSocketStates.Open)
				return;
			var bytes = Encoding.UTF8.GetBytes(message);
			try
			{
				_socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, _cancel.Token).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				Fail(e);
			}
		}

		public void Close()
		{
			if (State == WebSocketStates.Closed)
				return;
			State = WebSocketStates.Closing;
			Task.Run(async () =>
			{
				try
				{
					await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
				}
				catch (Exception)
				{
				}
				_cancel.Cancel();
			});
		}

		private async Task Connect(Uri uri)
		{
			try
			{
				await _socket.ConnectAsync(uri, _cancel.Token);
			}
			catch (Exception e)
			{
				Stopped(e);
				return;
			}
			WebSocketDispatcher.Post(_run, () =>
			{
				State = WebSocketStates.Open;
				OnOpen?.Invoke(this);
			});
			Track(Receive());
		}

		// Receives one message and posts its event, then listens for the next.
		private async Task Receive()
		{
			var message = new MemoryStream();
			WebSocketReceiveResult result;
			try
			{
				do
				{
					result = await _socket.ReceiveAsync(new ArraySegment<byte>(_buffer), _cancel.Token);
					message.Write(_buffer, 0, result.Count);
				}
				while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);
			}
			catch (Exception e)
			{
				Stopped(e);
				return;
			}
			var data = message.ToArray();
			if (result.MessageType == WebSocketMessageType.Close)
			{
				await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
				var code = (WebSocketStatusCodes)(int)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
				var reason = result.CloseStatusDescription;
				WebSocketDispatcher.Post(_run, () =>
				{
					State = WebSocketStates.Closed;
					OnClose?.Invoke(this, true, code, reason);
				});
				return;
			}
			if (result.MessageType == WebSocketMessageType.Text)
				WebSocketDispatcher.Post(_run, () => OnMessage?.Invoke(this, Encoding.UTF8.GetString(data)));
			else
				WebSocketDispatcher.Post(_run, () => OnBinary?.Invoke(this, data));
			Track(Receive());
		}

		// After Close the socket just ends; otherwise losing it is an error.
		private void Stopped(Exception e)
		{
			if (_cancel.IsCancellationRequested)
				WebSocketDispatcher.Post(_run, () => State = WebSocketStates.Closed);
			else
				Fail(e);
		}

		// Frames of the engine loop wait (up to a frame's time) on the socket's pending work.
		private static void Track(Task task)
		{
			lock (UnityEngine.EngineLoop._pending)
				UnityEngine.EngineLoop._pending.Add(task);
		}

		private void Fail(Exception e)
		{
			WebSocketDispatcher.Post(_run, () =>
			{
				State = WebSocketStates.Closed;
				OnError?.Invoke(this, e);
			});
		}
	}
}
