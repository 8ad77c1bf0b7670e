// Part of the Neptune.WebSocket stand-in: a hidden object that runs the sockets' events on the main thread, once a
// frame, as the Unity client does. The events of a program's sockets die with it: those still waiting when its objects go
// (a new run of the program) are dropped.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Neptune.WebSocket
{
	internal sealed class WebSocketDispatcher : MonoBehaviour
	{
		private static readonly ConcurrentQueue<(int run, Action action)> _events = new ConcurrentQueue<(int, Action)>();
		private static WebSocketDispatcher _instance;
		private static int _run;

		// The run of the program whose sockets are opened now.
		internal static int Run { get { return _run; } }

		internal static void Ensure()
		{
			if (_instance != null)
				return;
			var go = new GameObject("[WebSocket]");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<WebSocketDispatcher>();
		}

		internal static void Post(int run, Action action)
		{
			_events.Enqueue((run, action));
		}

		private void Update()
		{
			while (_events.TryDequeue(out var posted))
				if (posted.run == _run)
					posted.action();
		}

		private void OnDestroy()
		{
			if (_instance != this)
				return;
			_instance = null;
			_run++;
		}
	}
}
