// Stand-in for Naninovel.Engine (Naninovel): the story engine's root object and services, made by Initialize and
// gone after Destroy or when the engine stops (the player's run ends).
using System.Collections.Generic;
using UnityEngine;

namespace Naninovel
{
	public static class Engine
	{
		private static readonly List<object> _services = new List<object>();

		public static GameObject RootObject { get; private set; }

		public static bool Initialized { get { return RootObject != null; } }

		static Engine()
		{
			EngineLoop.Stopped += Destroy;
		}

		internal static void Initialize()
		{
			if (RootObject != null)
				return;
			RootObject = new GameObject("Naninovel<Runtime>");
			UnityEngine.Object.DontDestroyOnLoad(RootObject);
			_services.Clear();
			_services.Add(new ScriptPlayer(RootObject));
			_services.Add(new StateManager());
			_services.Add(new CustomVariableManager());
			_services.Add(new CameraManager(RootObject));
			_services.Add(new UIManager(RootObject));
		}

		public static T GetService<T>() where T : class
		{
			foreach (var service in _services)
			{
				if (service is T found)
					return found;
			}
			return null;
		}

		public static void Destroy()
		{
			_services.Clear();
			if (RootObject != null)
				UnityEngine.Object.Destroy(RootObject);
			RootObject = null;
		}
	}
}
