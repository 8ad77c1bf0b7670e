// Stand-in for UnityEngine.Touch (Unity engine): a touch on the screen (none happen here).
namespace UnityEngine
{
	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}
}
