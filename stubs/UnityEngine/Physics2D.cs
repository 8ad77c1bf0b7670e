// Stand-in for UnityEngine.Physics2D (Unity engine): point queries against the enabled 2D colliders.
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
		}
	}
}
