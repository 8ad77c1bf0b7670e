// Stand-in for Live2D.Cubism.Rendering.Masking.CubismMaskController (Live2D Cubism SDK): a model's mask settings.
using UnityEngine;

namespace Live2D.Cubism.Rendering.Masking
{
	public class CubismMaskController : MonoBehaviour
	{
		public CubismMaskTexture MaskTexture { get; set; } = new CubismMaskTexture();
	}
}
