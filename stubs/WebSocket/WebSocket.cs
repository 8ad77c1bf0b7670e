// Stand-in for Neptune.WebSocket.WebSocket (the WebSocket client the matching socket uses): a real client over
// System.Net.WebSockets whose open, message, binary, error and close events run on the main thread each frame.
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
		private readonly object _sendLock = new object();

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
			Task.Run(() => Run(uri));
		}

		public void Send(string message)
		{
			if (State != WebSocketStates.Open)
				return;
			var bytes = Encoding.UTF8.GetBytes(message);
			try
			{
				lock (_sendLock)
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

		private async Task Run(Uri uri)
		{
			try
			{
				await _socket.ConnectAsync(uri, _cancel.Token);
				WebSocketDispatcher.Post(() =>
				{
					State = WebSocketStates.Open;
					OnOpen?.Invoke(this);
				});

				var buffer = new byte[8192];
				var message = new MemoryStream();
				while (true)
				{
					var result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), _cancel.Token);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						var code = (WebSocketStatusCodes)(int)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
						var reason = result.CloseStatusDescription;
						WebSocketDispatcher.Post(() =>
						{
							State = WebSocketStates.Closed;
							OnClose?.Invoke(this, true, code, reason);
						});
						return;
					}
					message.Write(buffer, 0, result.Count);
					if (!result.EndOfMessage)
						continue;
					var data = message.ToArray();
					message.SetLength(0);
					if (result.MessageType == WebSocketMessageType.Text)
						WebSocketDispatcher.Post(() => OnMessage?.Invoke(this, Encoding.UTF8.GetString(data)));
					else
						WebSocketDispatcher.Post(() => OnBinary?.Invoke(this, data));
				}
			}
			catch (Exception e)
			{
				if (!_cancel.IsCancellationRequested)
					Fail(e);
				else
					WebSocketDispatcher.Post(() => State = WebSocketStates.Closed);
			}
		}

		private void Fail(Exception e)
		{
			WebSocketDispatcher.Post(() =>
			{
				State = WebSocketStates.Closed;
				OnError?.Invoke(this, e);
			});
		}
	}
}
