// Stand-in for UnityEngine.Input (Unity engine): the keyboard's, mouse's and pads' state as the host sets it (the host
// is the player's keyboard), seen by the game frame by frame: a key is down in the frame it went down in (GetKeyDown),
// held while it stays down (GetKey), up in the frame it was let go in (GetKeyUp). Nothing is pressed unless the host
// presses it; no touch screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		// What the host holds down now, what the running frame sees and what the frame before saw.
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static HashSet<KeyCode> _frame = new HashSet<KeyCode>(), _last = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static string[] _joysticks = new string[0];

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKeyDown { get { return _frame.Any(k => !_last.Contains(k)); } }
		public static int touchCount { get { return 0; } }

		public static bool GetKey(KeyCode key) { return _frame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _frame.Contains(key) && !_last.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _last.Contains(key) && !_frame.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float value) ? value : 0f; }
		public static string[] GetJoystickNames() { return (string[])_joysticks.Clone(); }
		public static Touch GetTouch(int index) { throw new System.IndexOutOfRangeException("Index out of bounds."); }

		// The host's side: a key (a mouse or pad button) goes down or up, an axis is moved, the mouse is moved, pads are
		// plugged in. The game sees it from the next frame on.
		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
				_held.Add(key);
			else
				_held.Remove(key);
		}

		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetJoystickNames(params string[] names) { _joysticks = names; }

		// A frame begins: it sees the keys as they are held now. The keys that went down or up in it, for the GUI's key events.
		internal static IEnumerable<(KeyCode key, bool down)> NextFrame()
		{
			_last = _frame;
			_frame = new HashSet<KeyCode>(_held);
			return _frame.Except(_last).Select(k => (k, true)).Concat(_last.Except(_frame).Select(k => (k, false))).ToList();
		}

		// A new run of the player: nothing held, no pad, the mouse at the corner.
		internal static void Reset()
		{
			_held.Clear();
			_frame.Clear();
			_last.Clear();
			_axes.Clear();
			_joysticks = new string[0];
			mousePosition = Vector3.zero;
		}
	}
}
