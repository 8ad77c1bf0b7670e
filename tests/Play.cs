using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Every test drives the one engine loop and its clock: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game as the player plays it: the program's start, presses on what the screen shows, and what the
// screen and the server stand-in then hold.
public sealed class Play : IDisposable
{
	public const int Second = 60;

	// Starts the program (Host.Program.Start) for a returning player with this nickname, or a new one (null), up to
	// the lobby (or the new player's story); `before` may first set what the server holds for the player's account.
	// The device speaks `language` (Korean, the devices' own, again after the run).
	public Play(string nickname = "Survivor", Action<Account> before = null, SystemLanguage language = SystemLanguage.Korean)
	{
		Application.systemLanguage = language;
		string failure = Host.Program.Start(nickname, 180 * Second, before);
		Assert.True(failure == null, failure);
	}

	public static ApiRoutes Server { get { return GameServerHost.Current.Api; } }

	// The account the player signed in with.
	public static Account Me { get { return Server.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum); } }

	// The object the player sees at a path of names (a prefab's copy answers to its prefab's name), or null.
	public static GameObject Shown(string path)
	{
		return All(path).FirstOrDefault();
	}

	// Every object the player sees at a path (the items of a list share their name).
	static System.Collections.Generic.IEnumerable<GameObject> All(string path)
	{
		string[] names = path.Split('/');
		return GameObject.FindObjectsOfType<Transform>().Where(t => Named(t, names[0]))
			.SelectMany(t => Below(t, names, 1)).Select(t => t.gameObject);
	}

	static System.Collections.Generic.IEnumerable<Transform> Below(Transform at, string[] names, int from)
	{
		if (!at.gameObject.activeInHierarchy)
			return Enumerable.Empty<Transform>();
		if (from == names.Length)
			return new[] { at };
		return at.Cast<Transform>().Where(child => Named(child, names[from])).SelectMany(child => Below(child, names, from + 1));
	}

	static bool Named(Transform t, string name)
	{
		return t.name == name || t.name == name + "(Clone)";
	}

	public static T Shown<T>(string path) where T : Component
	{
		GameObject go = Shown(path);
		Assert.True(go != null, path + " is not shown");
		return go.GetComponent<T>();
	}

	public static string Text(string path)
	{
		return Shown<UILabel>(path).text;
	}

	// The player presses what is shown at the path (NGUI selects it); the frame it is pressed in runs. The same button is not pressed twice
	// within the half second the game's buttons ignore a second press in (AcUIButton, AcUITabButton: real time, from when the button took
	// the last one).
	public static void Press(string path)
	{
		GameObject go = Shown(path);
		Assert.True(go != null, path + " is not shown");
		Press(go);
	}

	// The player presses, among the objects shown at the path, the one that shows this text.
	public static void Press(string path, string showing)
	{
		GameObject go = All(path).FirstOrDefault(g => g.GetComponentsInChildren<UILabel>().Any(l => l.text == showing));
		Assert.True(go != null, path + " showing " + showing + " is not shown");
		Press(go);
	}

	// The player presses the button under the one (among those shown at the path) that shows this text.
	public static void Press(string path, string showing, string button)
	{
		GameObject go = All(path).FirstOrDefault(g => g.GetComponentsInChildren<UILabel>().Any(l => l.text == showing));
		Assert.True(go != null, path + " showing " + showing + " is not shown");
		Press(go.transform.Find(button).gameObject);
	}

	public static void Press(GameObject go)
	{
		// The battle's HUD lies under the main collider: while it is up (a panel that a tap beside closes is open), a tap on
		// the HUD lands on it.
		if (go.GetComponentInParent<Ingame_Basic>() != null && Shown("MainCollider") != null)
			go = Shown("MainCollider");
		// NGUI hits only an enabled collider: a button the game switched off (AcUIButton.Enable(false)) takes no press.
		Collider2D collider = go.GetComponent<Collider2D>();
		Assert.True(collider == null || collider.enabled, go.name + " is switched off");
		object button = Taken(go);
		if (_pressed.TryGetValue(button, out DateTime last) && last.AddSeconds(0.6) > DateTime.Now)
			System.Threading.Thread.Sleep(last.AddSeconds(0.6) - DateTime.Now);
		UICamera.selectedObject = go;
		go.SendMessage("OnClick");
		_pressed[button] = DateTime.Now;
		EngineLoop.Step();
	}

	// The button that takes a press: a guide's copy of a button (under its StepObject) presses the original of that name
	// (AcTutorialUI.AddButtonUI), so two copies of one button share its half second.
	static object Taken(GameObject go)
	{
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			if (t.name == "StepObject")
				return go.name;
		return go;
	}

	static readonly System.Collections.Generic.Dictionary<object, DateTime> _pressed = new System.Collections.Generic.Dictionary<object, DateTime>();

	// The player opens the combo box shown at the path and picks the choice that reads so.
	public static void Choose(string comboBox, string choice)
	{
		Press(comboBox + "/Btn_SeletedBox");
		GameObject item = Shown(comboBox).GetComponentsInChildren<AcUIComboBoxInfo>()
			.FirstOrDefault(i => i.GetComponentInChildren<UILabel>().text == choice)?.gameObject;
		Assert.True(item != null, choice + " is not a choice of " + comboBox);
		Press(item);
	}

	// The game goes back to the start scene and up to the lobby again.
	public static void Restarted()
	{
		Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.StartScene);
		Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene && Shown("UIL_Lobby") != null, 60 * Second);
	}

	// The player holds down what is shown at the path for a while, then lets go.
	public static void Hold(string path, float seconds)
	{
		GameObject go = Shown(path);
		Assert.True(go != null, path + " is not shown");
		go.SendMessage("OnPress", true);
		Wait(seconds);
		go.SendMessage("OnPress", false);
		EngineLoop.Step();
	}

	// The player presses a key and lets it go a frame later.
	public static void Key(KeyCode key)
	{
		Host.Keyboard.Press(key);
		EngineLoop.Step();
		Host.Keyboard.Release(key);
		EngineLoop.Step();
	}

	// The player types into the input shown at the path.
	public static void Type(string path, string text)
	{
		Shown<UIInput>(path).value = text;
	}

	public static void Until(Func<bool> done, int frames = 10 * Second)
	{
		Assert.True(EngineLoop.RunUntil(done, frames));
	}

	public static void Wait(float seconds)
	{
		EngineLoop.RunFor(seconds);
	}

	// The character of this class (its default skin) owned and chosen, as the server holds the account.
	public static void PlayAs(int characterClass)
	{
		int num = Me.characters.Count + 1;
		Me.characters.Add(new Newtonsoft.Json.Linq.JObject { ["characterNum"] = num, ["characterClass"] = characterClass, ["characterGrade"] = 1, ["enhanceExp"] = 0,
			["characterStatus"] = "NORMAL", ["characterPurchaseType"] = "PURCHASED", ["activeCharacterSkinType"] = characterClass * 1000 + 1 });
		Me.activeCharacterNum = num;
	}

	// From the lobby, Game Ready's classic game: its start buttons are up.
	public static void ClassicGame()
	{
		Press("UIL_Lobby/Btn_GameReady");
		Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
		Until(() => (Shown("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01") ?? Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01")) != null);
	}

	// From the lobby, Game Ready's classic game queues for a match (normal; a carnivore league's player, rank: its start
	// is Grid_Btn_Normal/Btn_Main_01); the queue fills with AI players and the battle scene comes up; the intro ends and the
	// match runs.
	public static MatchState IntoMatch(string start = "Grid_Btn_Limited/Btn_Main_01")
	{
		ClassicGame();
		Press("UIL_GameReady/" + start);
		Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame", 40 * Second);
		MatchState match = Me.match;
		Until(() => match.Playing && Shown("IntroEffect/Spr_Shade") == null, 20 * Second);
		return match;
	}

	// In a match, the player gives up from its character info and leaves the game over once it is shown.
	public static void GiveUp()
	{
		Press("Basic/ProfileObject");
		Press("Ingame_CharInfo/Btn_GiveUp");
		Press("PopUp/Btn_Left");
		LeaveGameOver();
	}

	// The player out of the match leaves the game over once it is shown.
	public static void LeaveGameOver()
	{
		Until(() => Shown("GameOverEffect/Button") != null && Shown<UIPanel>("GameOverEffect").alpha == 1);
		Press("GameOverEffect/Button");
	}

	// Back into the running match the server holds for the player: choosing Game Ready's classic game, the server says it
	// still runs and the player goes back in; the intro ends and the game plays.
	public static void Rejoin()
	{
		Press("UIL_Lobby/Btn_GameReady");
		Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
		Until(() => Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("진행중인 게임으로 재접속합니다."));
		Press("UIG_MessageBox/Button_OK");
		Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Ingame", 20 * Second);
		Until(() => Shown("IntroEffect/Spr_Shade") == null && AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYING, 20 * Second);
	}

	// The player goes to an area on the map: the move's effect is over and the server holds it there.
	public static void MoveTo(MatchPlayer me, int area)
	{
		Press("Basic/FieldCommand/Button_01");
		Press("Ingame_MiniMap/Map/" + area);
		Until(() => me.FieldType == area && Shown("MoveMapEffect/BlankCollider") == null);
	}

	// The player searches (closing what the search finds) until it meets someone, six searches at most.
	public static void SearchUntilMet()
	{
		for (int i = 0; i < 6 && Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle; i++)
		{
			if (Play.Shown("Ingame_ItemPopup/Btn_Close") != null)
				Play.Press("Ingame_ItemPopup/Btn_Close");
			Play.Until(() => Play.Shown("Basic/SearchCollider") != null);
			Play.Press("Basic/SearchCollider");
			Play.Wait(3);
		}
	}

	// From the lobby, Game Ready's team game: the player picks one of its modes (a button of its Grid_Btns), once the
	// mode chosen first (normal) is selected, and it is selected in turn (each choice asks the server first).
	public static void TeamGame(string mode)
	{
		ClassicGame();
		Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_TeamGame");
		const string Grid = "UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_TeamGame/Grid_Btns/";
		Until(() => Shown(Grid + "Btn_NormalMode/Sprite_Selected_Bg") != null);
		Press(Grid + mode);
		Until(() => Shown(Grid + mode + "/Sprite_Selected_Bg") != null);
	}

	// From the lobby, Game Ready's team mode, together: the player's team room is made (the team queue's grade notice
	// passed) and shows its code.
	public static void TeamRoom()
	{
		TeamGame("Btn_TogetherMode");
		Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01/Label")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("SB_FM_001"));
		Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
		Play.Press("UIG_MessageBox/Button_OK");
		Play.Until(() => Play.Shown("UIL_GameReady/Part_TeamRoom/Label_RoomCode") != null);
	}

	// From the lobby, a team match with a mate: the player's team room is made, the mate joins it by its code, the player
	// starts the team's queue and both join the match it made; the intro ends and the match runs.
	public static MatchState TeamMatch(OtherPlayer mate)
	{
		TeamRoom();
		mate.JoinTeamRoom(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
		Until(() => Text("UIL_GameReady/Part_TeamRoom/User_01/Table_Info/Label") == mate.Account.nickname);
		Until(() => Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01/Label")?.GetComponent<UILabel>().text == LocalizationDB.Dynamic("SB_FM_031"));
		Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
		Until(() => SceneManager.GetActiveScene().name == "Ingame", 60 * Second);
		MatchState match = Me.match;
		Until(() => match.Player(Me.userNum).Ready, 20 * Second);
		mate.JoinMatch(match.RoomKey);
		Until(() => match.Playing && Shown("IntroEffect/Spr_Shade") == null, 30 * Second);
		return match;
	}

	// The player hosts a private room to watch a match in: Game Ready, classic, private, the observer room. The waiting
	// room is up.
	public static void ObserverRoom()
	{
		PrivateRoom("Btn_Main_03");
	}

	// The player hosts a private room: Game Ready, classic, private, the room made (or, by its button, the observer room).
	// The waiting room is up and the player is the room's owner, who can start it.
	public static void PrivateRoom(string button = "Btn_Main_02")
	{
		ClassicGame();
		Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_PrivateMode");
		Until(() => Shown("UIL_GameReady/Grid_Btn_Normal/" + button) != null);
		Press("UIL_GameReady/Grid_Btn_Normal/" + button);
		Until(() => Shown("UIL_GameWaiting/Button_Start/Button_Start") != null);
	}

	// The room's host starts it and the players who joined it are ready once told; the intro ends and the match runs.
	public static MatchState StartRoom(params OtherPlayer[] others)
	{
		Press("UIL_GameWaiting/Button_Start/Button_Start");
		foreach (OtherPlayer other in others)
			other.Ready();
		MatchState match = Me.match;
		Until(() => match.Playing && Shown("IntroEffect/Spr_Shade") == null, 30 * Second);
		return match;
	}

	// The player hosts a private team room: Game Ready, team, private, the room made. The waiting room's teams are up and
	// the player is the room's owner, who can start it.
	public static void PrivateTeamRoom()
	{
		TeamGame("Btn_PrivateMode");
		Until(() => Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02") != null);
		Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_02");
		Until(() => Shown("UIL_GameWaiting/Button_Start/Button_Start") != null);
	}

	// Players join the private room the player is in by its code, as friends who were given it, each once the room has seen
	// the one before. The players, on their own devices (gone with the run).
	public static OtherPlayer[] Join(int players, PlayMode playMode = PlayMode.NORMAL)
	{
		OtherPlayer[] others = Enumerable.Range(1, players).Select(i => new OtherPlayer("Player_" + i)).ToArray();
		_others.AddRange(others);
		foreach (OtherPlayer other in others)
		{
			other.JoinPrivateRoom(Me.match.RoomKey, playMode);
			Until(() => AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Any(x => x.userNickname == other.Account.nickname));
		}
		return others;
	}

	// Players join the observer room by its code (no AI is invited to it); its host starts the room, the players are ready
	// once told, and the observer scene is up once the waiting room's countdown ends, the match plays and its log tells the
	// start. The players.
	public static OtherPlayer[] Watch(int players)
	{
		OtherPlayer[] others = Join(players);
		Press("UIL_GameWaiting/Button_Start/Button_Start");
		foreach (OtherPlayer other in others)
			other.Ready();
		Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Observer" && Shown("SpectatorDefaultPanel/LogPanel/ScrollView/Table/000000") != null
			&& Me.match.Playing, 30 * Second);
		return others;
	}

	static readonly System.Collections.Generic.List<OtherPlayer> _others = new System.Collections.Generic.List<OtherPlayer>();

	public void Dispose()
	{
		_pressed.Clear();
		_others.ForEach(x => x.Dispose());
		_others.Clear();
		GameServerHost.Stop();
		Application.systemLanguage = SystemLanguage.Korean;
		Host.Program.FreshRun();
	}
}
