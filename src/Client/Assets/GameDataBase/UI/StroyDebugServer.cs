using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// 시나리오 디버거 도구가 붙는 로컬 서버: 도구가 보낸 줄(XML 또는 명령)을 게임 프레임에서 알리고, 게임 쪽 값을 돌려보낸다.
/// 포트는 BLACKSURVIVAL_STORY_DEBUG_PORT 설정에서 읽고, 없으면 열지 않는다.
/// </summary>
public class StroyDebugServer
{
	private const string PORT_SETTING = "BLACKSURVIVAL_STORY_DEBUG_PORT";

	public event Action OnDebuggerAttached;
	public event Action<string> OnReceiveData;

	private TcpListener _listener;
	private TcpClient _client;
	private StreamReader _reader;
	private StreamWriter _writer;

	public void Init()
	{
		int port;
		if (!int.TryParse(Environment.GetEnvironmentVariable(PORT_SETTING), out port))
		{
			AcLogger.Log("[StroyDebugServer] {0} is not set: debugger off", PORT_SETTING);
			return;
		}

		_listener = new TcpListener(IPAddress.Loopback, port);
		_listener.Start();
		AcGlobalObject.Instance.StartCoroutine(Pump());
	}

	// 붙기와 받은 줄을 게임 프레임에서 처리한다.
	private IEnumerator Pump()
	{
		while (_listener != null)
		{
			if (_client == null && _listener.Pending())
			{
				_client = _listener.AcceptTcpClient();
				NetworkStream stream = _client.GetStream();
				_reader = new StreamReader(stream);
				_writer = new StreamWriter(stream) { AutoFlush = true };
				OnDebuggerAttached?.Invoke();
			}

			while (_client != null && _client.GetStream().DataAvailable)
			{
				string line = _reader.ReadLine();
				if (!string.IsNullOrEmpty(line))
					OnReceiveData?.Invoke(line);
			}
			yield return null;
		}
	}

	public void Send(string data)
	{
		if (_writer != null)
			_writer.WriteLine(data);
	}
}
