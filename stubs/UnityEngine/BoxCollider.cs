// Stand-in for UnityEngine.BoxCollider (Unity engine): a 3D box collider that keeps its size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
}
