// Stand-in for UnityEngine.Renderer (Unity engine): holds its material and sorting; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
	}
}
