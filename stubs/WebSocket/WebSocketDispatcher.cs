// Part of the Neptune.WebSocket stand-in: a hidden object that runs the sockets' events on the main thread, once a
// frame, as the Unity client does.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Neptune.WebSocket
{
	internal sealed class WebSocketDispatcher : MonoBehaviour
	{
		private static readonly ConcurrentQueue<Action> _events = new ConcurrentQueue<Action>();
		private static WebSocketDispatcher _instance;

		internal static void Ensure()
		{
			if (_instance != null)
				return;
			var go = new GameObject("[WebSocket]");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<WebSocketDispatcher>();
		}

		internal static void Post(Action action)
		{
			_events.Enqueue(action);
		}

		private void Update()
		{
			Action action;
			while (_events.TryDequeue(out action))
				action();
		}
	}
}
