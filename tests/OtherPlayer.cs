using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GameServer;
using Newtonsoft.Json.Linq;

// Another player, on a device of its own: an account on the server stand-in, and the matching socket (then, in a match,
// the battle socket) it speaks on as the game's client does (requests with an id, method and param; the server's
// answers and notifications heard).
public sealed class OtherPlayer : IDisposable
{
	readonly ClientWebSocket _socket = new ClientWebSocket();
	ClientWebSocket _battle;
	readonly List<JObject> _heard = new List<JObject>();
	int _lastId;

	public readonly Account Account;

	public OtherPlayer(string nickname)
	{
		Account = Play.Server.SignUp(0, "other-" + nickname);
		Account.nickname = nickname;
		_socket.ConnectAsync(new Uri(GameServerHost.Current.SocketUrl(SocketKind.Matching)), CancellationToken.None).Wait();
		Task.Run(() => Listen(_socket));
	}

	// Queues for a classic game (or a game of another mode) of this difficulty.
	public void Queue(int difficulty, int playMode = MatchState.NORMAL)
	{
		Send("EnterMatching", new JObject { ["matchingParam"] = new JObject { ["userNum"] = Account.userNum, ["playMode"] = playMode, ["difficulty"] = difficulty } });
	}

	// Joins the match the queue made, on the battle socket, and is ready.
	public void JoinMatch(string roomKey)
	{
		ConnectBattle();
		Send("joinMatchedRoom", new JObject { ["userNum"] = Account.userNum, ["roomKey"] = roomKey });
		Send("ready", new JObject());
	}

	// The battle socket, heard as the lobby's is.
	void ConnectBattle()
	{
		_battle = new ClientWebSocket();
		_battle.ConnectAsync(new Uri(GameServerHost.Current.SocketUrl(SocketKind.Battle)), CancellationToken.None).Wait();
		Task.Run(() => Listen(_battle));
	}

	// Joins the team room with this code, as a friend who was given it.
	public void JoinTeamRoom(string roomKey)
	{
		Send("PrepareMatching", new JObject { ["matchingParam"] = new JObject { ["userNum"] = Account.userNum, ["playMode"] = 15 }, ["roomKey"] = roomKey });
	}

	// Joins the private team room with this code, as a friend who was given it: a seat asked of the server, then the room on
	// the battle socket.
	public void JoinPrivateTeamRoom(string roomKey)
	{
		using (var http = new HttpClient())
		{
			http.DefaultRequestHeaders.Add("X-Bs-Session", Convert.ToBase64String(Encoding.UTF8.GetBytes(new JObject { ["sessionKey"] = Account.sessionKey }.ToString())));
			string answer = http.PostAsync(GameServerHost.Current.Url + "/ingame/private/" + MatchState.TEAM_PRIVATE + "/" + roomKey, new StringContent("{}")).Result.Content.ReadAsStringAsync().Result;
			ConnectBattle();
			Send("joinRoom", new JObject { ["battleSeatKey"] = JObject.Parse(answer)["rst"]["ingameServerInfo"]["battleSeatKey"], ["roomKey"] = roomKey });
		}
	}

	// A line said in the team room, or in a match as the game's chat sends it (ChatType.TEAM).
	public void Say(string message)
	{
		Send("chat", new JObject { ["message"] = message, ["chatType"] = _battle == null ? 0 : 10, ["chatSubType"] = 0 });
	}

	// On the battle socket once in a match, else on the matching socket.
	public void Send(string method, JObject param)
	{
		string text = new JObject { ["id"] = Interlocked.Increment(ref _lastId), ["method"] = method, ["param"] = param }.ToString();
		(_battle ?? _socket).SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
	}

	// Whether a notification of this method came whose param passes the check.
	public bool Heard(string method, Func<JToken, bool> check)
	{
		lock (_heard)
			return _heard.Any(x => (string)x["method"] == method && (int?)x["id"] == 0 && check(x["param"]));
	}

	async Task Listen(ClientWebSocket socket)
	{
		var buffer = new byte[65536];
		try
		{
			while (socket.State == WebSocketState.Open)
			{
				var text = new StringBuilder();
				WebSocketReceiveResult received;
				do
				{
					received = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					text.Append(Encoding.UTF8.GetString(buffer, 0, received.Count));
				} while (!received.EndOfMessage);
				if (received.MessageType == WebSocketMessageType.Close)
					return;
				lock (_heard)
					_heard.Add(JObject.Parse(text.ToString()));
			}
		}
		catch (WebSocketException)
		{
		}
	}

	public void Dispose()
	{
		_socket.Abort();
		_socket.Dispose();
		_battle?.Abort();
		_battle?.Dispose();
	}
}
