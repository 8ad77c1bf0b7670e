// Stand-in for UnityEngine.Input (Unity engine): no keyboard, mouse, touch or joystick here: nothing is pressed.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool anyKeyDown { get { return false; } }
		public static int touchCount { get { return 0; } }

		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static string[] GetJoystickNames() { return new string[0]; }
		public static Touch GetTouch(int index) { throw new System.IndexOutOfRangeException("Index out of bounds."); }
	}
}
