// Stand-in for UnityEngine.BoxCollider (Unity engine): a 3D box collider placeholder.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
