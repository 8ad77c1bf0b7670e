using UnityEngine;

namespace Host
{
	// The player's keyboard (and pad): a key pressed stays down until it is let go, a stick stays where it is pushed;
	// Unity's part is to pass that to Input, which the game reads frame by frame.
	public static class Keyboard
	{
		public static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
		}

		public static void Release(KeyCode key)
		{
			Input.SetKey(key, false);
		}

		// The pad's stick pushed along an axis (-1 to 1), 0 when let go.
		public static void Tilt(string axis, float value)
		{
			Input.SetAxis(axis, value);
		}
	}
}
