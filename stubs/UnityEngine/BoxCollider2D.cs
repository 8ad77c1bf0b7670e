// Stand-in for UnityEngine.BoxCollider2D (Unity engine): an axis-aligned box around its transform.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override bool OverlapPoint(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
			return Mathf.Abs(point.x - center.x) <= Mathf.Abs(size.x * scale.x) / 2f && Mathf.Abs(point.y - center.y) <= Mathf.Abs(size.y * scale.y) / 2f;
		}
	}
}
