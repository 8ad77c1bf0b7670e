// Stand-in for UnityEngine.GUI (Unity engine): no immediate-mode GUI is drawn or clicked here.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
