// Stand-in for Live2D.Cubism.Core.CubismDrawable (Live2D Cubism SDK): one mesh of a model. No model file is loaded
// here, so its vertex positions are what is set (none at first).
using UnityEngine;

namespace Live2D.Cubism.Core
{
	public class CubismDrawable : MonoBehaviour
	{
		public Vector3[] VertexPositions { get; set; } = new Vector3[0];
	}
}
