// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game names.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27
	}
}
