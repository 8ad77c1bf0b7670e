// Stand-in for Live2D.Cubism.Rendering.CubismSortingMode (Live2D Cubism SDK): how a model's drawables are ordered.
namespace Live2D.Cubism.Rendering
{
	public enum CubismSortingMode
	{
		BackToFrontZ,
		BackToFrontOrder
	}
}
