// Stand-in for Live2D.Cubism.Rendering.CubismRenderController (Live2D Cubism SDK): a model's render settings. Nothing
// is drawn here; the controller keeps what is set.
using UnityEngine;

namespace Live2D.Cubism.Rendering
{
	public class CubismRenderController : MonoBehaviour
	{
		public string SortingLayer { get; set; }
		public int SortingOrder { get; set; }
		public CubismSortingMode SortingMode { get; set; }
		public Color RenderColor { get; set; } = Color.white;
		private bool _grayScale;

		public void GrayScale(bool grayScale) { _grayScale = grayScale; }

		public bool IsGrayScale() { return _grayScale; }
	}
}
