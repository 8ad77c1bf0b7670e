// Stand-in for UnityEngine.Collider2D (Unity engine): a 2D collider that Physics2D finds at a point.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		internal virtual bool OverlapPoint(Vector2 point) { return false; }
	}
}
