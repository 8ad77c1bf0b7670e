// Stand-in for UnityEngine.Rendering.SortingGroup (Unity engine): keeps the sorting layer and order it is given.
namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}
}
