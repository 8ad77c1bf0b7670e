// The program's start: does Unity's part for the game (the server stand-in, the scenes' objects, frames) and runs the
// start scene until the lobby is up, or the story for a new player (--new).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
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
		// Each start is a new run of the player on a new install: a fresh engine, fresh statics and device settings, the
		// server stand-in, the start scene. Every scene the game loads from then on is built as its scene file holds it.
		// Before the game starts, `before` may set what the server holds (it is handed the known player's account).
		public static string Start(string nickname, int maxFrames, Action<GameServer.Account> before = null)
		{
			FreshRun();
			string server = GameServer.GameServerHost.Start();
			Console.WriteLine("Game server stand-in at " + server);
			GameServer.Account known = nickname == null ? null : KnownPlayer(nickname);
			before?.Invoke(known);
			return Run(nickname, maxFrames);
		}

		// The player closes the program and starts it again on this device while the server goes on: a fresh engine and
		// statics, and of the device settings the guest id, as a returning guest's start finds them. Null when the lobby is
		// up, else why not.
		public static string Restart(int maxFrames)
		{
			string playerId = PlayerPrefs.GetString("GuestPlayerId");
			FreshRun();
			PlayerPrefs.SetString("GuestPlayerId", playerId);
			return Run(string.Empty, maxFrames);
		}

		// Runs the start scene until the lobby (or the story) is up.
		static string Run(string nickname, int maxFrames)
		{
			string error = null;
			bool lobbyUp = false;
			_out.Watch = line => lobbyUp |= line.Contains("LobbyData Request - Complete");
			_error.Watch = line => error = line.Split('\n')[0];

			SceneManager.buildSceneNames = new List<string>(Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
			AcE_GAMESCENE_TYPE scene = AcE_GAMESCENE_TYPE.StartScene;
			SceneManager.sceneLoaded += (loaded, mode) =>
			{
				scene = (AcE_GAMESCENE_TYPE)loaded.buildIndex;
				Console.WriteLine("[Scene] " + scene);
				Scenes.Build(scene);
			};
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
			_out.Watch = _error.Watch = null;

			if (done && message == null)
				Console.WriteLine(scene == AcE_GAMESCENE_TYPE.Story ? "New player: the story scene is up" : "The lobby is up");
			if (message != null)
				return "the game shows a message: " + message;
			if (!done)
				return "not up after " + maxFrames + " frames, in " + scene + (error == null ? "" : "; last error: " + error);
			return scene == AcE_GAMESCENE_TYPE.Story && nickname != null ? "the named player was sent to the story" : null;
		}

		static Lines _out, _error;

		// What a new run of the player starts without: the objects and clock of the last run, and the statics that
		// hold its managers and scene objects (each singleton's instance, a class's own instance, an engine object).
		public static void FreshRun()
		{
			if (_out == null)
			{
				Console.SetOut(_out = new Lines(Console.Out));
				Console.SetError(_error = new Lines(Console.Error));
			}
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			// A new launch speaks the device's language, and knows no game text until its start scene and the server give it.
			LocalizationDB.SetLanguage(SupportLanguageExtension.FromSystemLanguage());
			((System.Collections.IDictionary)typeof(LocalizationDB).GetField("_texts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			LocalizationDB.SetVoiceLanguage(SupportLanguage.Japanese);
			Type[] game = typeof(AcGameManager).Assembly.GetTypes();
			foreach (Type type in game)
			{
				if (type.IsGenericTypeDefinition)
				{
					Type[] bound = type.GetGenericArguments();
					if (bound.Length != 1 || !type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Any(f => f.FieldType == bound[0]))
						continue;
					foreach (Type argument in game.Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsClass))
					{
						Type closed;
						try
						{
							closed = type.MakeGenericType(argument);
						}
						catch (ArgumentException)
						{
							continue;
						}
						Clear(closed, f => f.FieldType == argument);
					}
					continue;
				}
				Clear(type, f => f.FieldType == type || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
			}
		}

		// A class that sets its statics when first used (a cached asset: an atlas, a font, a prefab) is left to that
		// first use: touching it here would set them before the start scene has loaded its bundles.
		static void Clear(Type type, Func<FieldInfo, bool> held)
		{
			if (type.TypeInitializer != null)
				return;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly && held(field))
					field.SetValue(null, null);
		}

		// This device's guest id and the server's account for it, named, as an earlier run of the game leaves them.
		static GameServer.Account KnownPlayer(string nickname)
		{
			string playerId = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("GuestPlayerId", playerId);
			GameServer.Account account = GameServer.GameServerHost.Current.Api.SignUp((int)AuthProvider.NONE, playerId);
			account.nickname = nickname;
			return account;
		}

		// Passes the console's lines on and shows each to a watcher while the start runs.
		class Lines : TextWriter
		{
			readonly TextWriter _to;

			public Action<string> Watch;

			public Lines(TextWriter to)
			{
				_to = to;
			}

			public override Encoding Encoding { get { return _to.Encoding; } }
			public override void Write(char value) { _to.Write(value); }

			public override void WriteLine(string value)
			{
				_to.WriteLine(value);
				Watch?.Invoke(value ?? string.Empty);
			}
		}
	}
}
