// Stand-in for UnityEngine.PlayerPrefs (Unity engine): keeps the values for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept only in memory for the run, while Unity's PlayerPrefs persist between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { _values.Clear(); }
	}
}
