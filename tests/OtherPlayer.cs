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
using Xunit;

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

	// Joins the private room (a team room, a normal or an observer room) with this code, as a friend who was given it types
	// it in Game Ready: a seat asked of the server for the room's mode, then the room on the battle socket.
	public void JoinPrivateRoom(string roomKey, PlayMode playMode = PlayMode.NORMAL)
	{
		JToken seat = Seat(playMode, "/" + roomKey);
		ConnectBattle();
		Send("joinRoom", new JObject { ["battleSeatKey"] = seat, ["roomKey"] = roomKey });
	}

	// Makes a private room of classic play (Game Ready's 방 만들기) and hosts it: a seat asked of the server, then the room
	// on the battle socket. Its code.
	public string HostPrivateRoom()
	{
		JToken seat = Seat(PlayMode.HIDDEN, string.Empty);
		ConnectBattle();
		return (string)Ask("createRoom", new JObject { ["battleSeatKey"] = seat, ["playMode"] = (int)PlayMode.HIDDEN })["result"]["roomKey"];
	}

	// A seat on the battle socket, asked of the server for a private room of the mode (the path's end names the room).
	JToken Seat(PlayMode playMode, string room)
	{
		return Post("/ingame/private/" + playMode + room, new JObject())["rst"]["ingameServerInfo"]["battleSeatKey"];
	}

	// The server's answer to a request the player's client sends with its session.
	public JObject Post(string path, JObject body)
	{
		using (var http = new HttpClient())
		{
			http.DefaultRequestHeaders.Add("X-Bs-Session", Convert.ToBase64String(Encoding.UTF8.GetBytes(new JObject { ["sessionKey"] = Account.sessionKey }.ToString())));
			return JObject.Parse(http.PostAsync(GameServerHost.Current.Url + path, new StringContent(body.ToString())).Result.Content.ReadAsStringAsync().Result);
		}
	}

	// Told its room's match starts, the player is ready, as its client is once the battle scene is up.
	public void Ready()
	{
		Play.Until(() => Heard("startGame", p => true), 30 * Play.Second);
		Send("ready", new JObject());
	}

	// The player in its match, as the server holds it.
	public MatchPlayer Player { get { return Account.match.Player(Account.userNum); } }

	// The player goes to the area, a near area at a time on the shortest way.
	public void GoTo(int area)
	{
		while (Player.FieldType != area)
		{
			int at = Player.FieldType;
			var first = new Dictionary<int, int>();    // each area reached: the first step on the way to it
			for (var queue = new Queue<int>(new[] { at }); !first.ContainsKey(area); )
			{
				int field = queue.Dequeue();
				foreach (int near in Play.Server.Field(field)["nearField"].Values<int>().Where(x => x != at && !first.ContainsKey(x)))
				{
					first[near] = field == at ? near : first[field];
					queue.Enqueue(near);
				}
			}
			Assert.NotNull(Ask("moveMap", new JObject { ["fieldType"] = first[area] })["result"]);
		}
	}

	// The player searches its area in the battle stance until it meets a rival there, and strikes it with the weapon in
	// hand (the rival strikes back if it lives). The answer to the strike: the rival (enemyNickname) and the blows.
	public JToken Strike()
	{
		Ask("changeStance", new JObject { ["stance"] = 2 });
		JToken met = null;
		for (int i = 0; i < 5 && (string)met?["searchResultType"] != "ENCOUNTER_ENEMY"; i++)
			met = Ask("startSearch", new JObject())["result"];
		Assert.Equal("ENCOUNTER_ENEMY", (string)met?["searchResultType"]);
		JToken fought = Ask("attack", new JObject { ["enemyUserNick"] = met["enemyNickname"], ["weaponType"] = Player.HeldWeaponType })["result"];
		Assert.NotNull(fought);
		return fought;
	}

	// The player fights the rivals it meets in its area until it falls or none stands there.
	public void Fight()
	{
		while (!Player.Dead && Account.match.Alive.Any(x => x != Player && x.FieldType == Player.FieldType))
			Strike();
	}

	// The players go to the first one's area and fight there, each in turn, until one of them stands.
	public static void FightItOut(params OtherPlayer[] players)
	{
		foreach (OtherPlayer other in players.Skip(1))
			other.GoTo(players[0].Player.FieldType);
		foreach (OtherPlayer other in players.Skip(1))
			other.Fight();
	}

	// Enters the running tournament's stage in the league in the Angelica mode, as its client's start does, and queues for
	// the stage's match.
	public void EnterTournament(int stage, string league)
	{
		Assert.NotNull(Post("/tournament/enter", new JObject { ["tournamentType"] = 3, ["leagueBorder"] = league, ["stage"] = stage })["rst"]);
		Queue(0, MatchState.TOURNAMENT);
	}

	// A line said in the team room, or in a match as the game's chat sends it (ChatType.TEAM).
	public void Say(string message)
	{
		Send("chat", new JObject { ["message"] = message, ["chatType"] = _battle == null ? 0 : 10, ["chatSubType"] = 0 });
	}

	// On the battle socket once in a match, else on the matching socket. The request's id.
	public int Send(string method, JObject param)
	{
		int id = Interlocked.Increment(ref _lastId);
		string text = new JObject { ["id"] = id, ["method"] = method, ["param"] = param }.ToString();
		(_battle ?? _socket).SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
		return id;
	}

	// A request and the server's answer to it.
	public JObject Ask(string method, JObject param)
	{
		int id = Send(method, param);
		JObject answer = null;
		Assert.True(SpinWait.SpinUntil(() => { lock (_heard) return (answer = _heard.FirstOrDefault(x => (int?)x["id"] == id)) != null; }, 10000), method + " had no answer");
		return answer;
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
