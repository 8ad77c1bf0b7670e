// Stand-in for Live2D.Cubism.Framework.CubismEyeBlinkController (Live2D Cubism SDK): how open a model's eyes are.
using UnityEngine;

namespace Live2D.Cubism.Framework
{
	public class CubismEyeBlinkController : MonoBehaviour
	{
		public float EyeOpening { get; set; } = 1f;
	}
}
