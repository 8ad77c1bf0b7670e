// Stand-in for Live2D.Cubism.Rendering.Masking.CubismMaskTexture (Live2D Cubism SDK): the texture masks are drawn
// into. Nothing is drawn here, so there is no render texture to delete.
namespace Live2D.Cubism.Rendering.Masking
{
	public class CubismMaskTexture
	{
		public void DeleteRenderTexture()
		{
		}
	}
}
