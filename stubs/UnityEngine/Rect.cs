// Stand-in for UnityEngine.Rect (Unity engine): a 2D rectangle.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
