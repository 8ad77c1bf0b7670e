// The program's start: does Unity's part for the game (the server stand-in, the scenes' objects, frames) and runs the
// start scene until the lobby is up, or the story for a new player (--new).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string failure = Start(Array.IndexOf(args, "--new") >= 0 ? null : "Survivor", 60 * 180);
			GameServer.GameServerHost.Stop();
			if (failure == null)
				return 0;
			Console.Error.WriteLine("Start failed: " + failure);
			return 1;
		}

		// Runs the start scene; a player with a nickname is one this device signed in as before. Null when the lobby
		// (or, for a new player, the story) is up, else why not.
		public static string Start(string nickname, int maxFrames)
		{
			string server = GameServer.GameServerHost.Start();
			Console.WriteLine("Game server stand-in at " + server);
			if (nickname != null)
				KnownPlayer(nickname);

			string error = null;
			bool lobbyUp = false;
			Console.SetOut(new Lines(Console.Out, line => lobbyUp |= line.Contains("LobbyData Request - Complete")));
			Console.SetError(new Lines(Console.Error, line => error = line.Split('\n')[0]));

			SceneManager.buildSceneNames = new List<string>(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
			AcE_GAMESCENE_TYPE scene = AcE_GAMESCENE_TYPE.StartScene;
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> build = (loaded, mode) =>
			{
				scene = (AcE_GAMESCENE_TYPE)loaded.buildIndex;
				Console.WriteLine("[Scene] " + scene);
				Scenes.Build(scene);
			};
			SceneManager.sceneLoaded += build;
			Dictionary<string, GameObject> start = Scenes.Build(scene);
			UILabel state = start["UI_Root/UIS_StartSceneUI/State_Label"].GetComponent<UILabel>();
			GameObject terms = start["UI_Root/UIS_StartSceneUI/UIS_AccessTerms"];
			string shown = null, message = null;

			bool done = EngineLoop.RunUntil(() =>
			{
				if (state != null && state.text != shown && !string.IsNullOrEmpty(state.text))
					Console.WriteLine("[State] " + (shown = state.text));
				if (terms != null && terms.activeInHierarchy)
				{
					Console.WriteLine("[Player] agrees to both terms");
					terms.transform.Find("BTN_AccessTerms_1").gameObject.SendMessage("OnClick");
					terms.transform.Find("BTN_AccessTerms_2").gameObject.SendMessage("OnClick");
				}
				GameObject box = GameObject.Find("UIS_MessageBox") ?? GameObject.Find("UIG_MessageBox");
				if (box != null)
					message = box.transform.Find("Label_Title").GetComponent<UILabel>().text + ": " + box.transform.Find("Label_Message").GetComponent<UILabel>().text;
				return message != null || (scene == AcE_GAMESCENE_TYPE.LobbyScene && lobbyUp && GameObject.Find("UIG_FadeInOut") == null) || scene == AcE_GAMESCENE_TYPE.Story;
			}, maxFrames);
			SceneManager.sceneLoaded -= build;

			if (done && message == null)
				Console.WriteLine(scene == AcE_GAMESCENE_TYPE.Story ? "New player: the story scene is up" : "The lobby is up");
			if (message != null)
				return "the game shows a message: " + message;
			if (!done)
				return "not up after " + maxFrames + " frames, in " + scene + (error == null ? "" : "; last error: " + error);
			return scene == AcE_GAMESCENE_TYPE.Story && nickname != null ? "the named player was sent to the story" : null;
		}

		// This device's guest id and the server's account for it, named, as an earlier run of the game leaves them.
		static void KnownPlayer(string nickname)
		{
			string playerId = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("GuestPlayerId", playerId);
			var body = new JObject { ["authProvider"] = (int)AuthProvider.NONE, ["playerId"] = playerId, ["userNum"] = 0 };
			JObject login = JObject.Parse(GameServer.GameServerHost.Current.Api.Answer("POST", "/users/authenticate", null, body.ToString(), out _));
			GameServer.GameServerHost.Current.Api.Find((long)login["rst"]["user"]["userNum"]).nickname = nickname;
		}

		// Passes the console's lines on and shows each to a watcher.
		class Lines : TextWriter
		{
			readonly TextWriter _to;
			readonly Action<string> _watch;

			public Lines(TextWriter to, Action<string> watch)
			{
				_to = to;
				_watch = watch;
			}

			public override Encoding Encoding { get { return _to.Encoding; } }
			public override void Write(char value) { _to.Write(value); }

			public override void WriteLine(string value)
			{
				_to.WriteLine(value);
				_watch(value ?? string.Empty);
			}
		}
	}
}
