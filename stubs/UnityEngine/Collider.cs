// Stand-in for UnityEngine.Collider (Unity engine): a 3D collider that can be switched off.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
