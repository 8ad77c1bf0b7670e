// Stand-in for UnityEngine.PolygonCollider2D (Unity engine): a polygon collider placeholder.
namespace UnityEngine
{
	public class PolygonCollider2D : Collider2D
	{
	}
}
