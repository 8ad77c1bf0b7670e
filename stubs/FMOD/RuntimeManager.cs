// Stand-in for FMODUnity.RuntimeManager (FMOD for Unity): the loaded banks and the event instances made from them.
// Bank assets are blank here, so loading only records the bank's name and every event path gives an instance.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
	public static class RuntimeManager
	{
		private static readonly HashSet<string> _loadedBanks = new HashSet<string>();

		static RuntimeManager()
		{
			EngineLoop.Stopped += () =>
			{
				_loadedBanks.Clear();
				EventInstance.ReleaseAll();
			};
		}

		public static bool IsLoaded(string bankName)
		{
			return _loadedBanks.Contains(bankName);
		}

		public static void LoadBank(TextAsset asset, bool loadSamples = false)
		{
			_loadedBanks.Add(asset.name);
		}

		public static void UnloadBank(string bankName)
		{
			_loadedBanks.Remove(bankName);
		}

		// Loads finish as LoadBank returns, so there is nothing to wait for.
		public static void WaitForAllLoads()
		{
		}

		// The paths of the events playing now: what the player would hear.
		public static IEnumerable<string> PlayingEvents
		{
			get { return new List<string>(EventInstance.Playing()); }
		}

		public static EventInstance CreateInstance(string path, Transform transform)
		{
			return EventInstance.Create(path);
		}
	}
}
