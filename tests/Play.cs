using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// A run of the game as the player plays it: the program's start, presses on what the screen shows, and what the
// screen and the server stand-in then hold.
public sealed class Play : IDisposable
{
	public const int Second = 60;

	// Starts the program (Host.Program.Start) for a returning player with this nickname, or a new one (null), up to
	// the lobby (or the new player's story).
	public Play(string nickname = "Survivor")
	{
		string failure = Host.Program.Start(nickname, 180 * Second);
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

	// The player presses what is shown at the path; the frame it is pressed in runs. The same button is not pressed twice
	// within the half second the game's buttons ignore a second press in (AcUIButton, AcUITabButton: real time).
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

	static void Press(GameObject go)
	{
		if (_pressed.TryGetValue(go, out DateTime last) && last.AddSeconds(0.6) > DateTime.Now)
			System.Threading.Thread.Sleep(last.AddSeconds(0.6) - DateTime.Now);
		_pressed[go] = DateTime.Now;
		go.SendMessage("OnClick");
		EngineLoop.Step();
	}

	static readonly System.Collections.Generic.Dictionary<GameObject, DateTime> _pressed = new System.Collections.Generic.Dictionary<GameObject, DateTime>();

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

	public void Dispose()
	{
		_pressed.Clear();
		GameServerHost.Stop();
		Host.Program.FreshRun();
	}
}
