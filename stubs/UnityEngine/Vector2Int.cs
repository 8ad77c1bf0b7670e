// Stand-in for UnityEngine.Vector2Int (Unity engine): a 2D vector of ints.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2Int
	{
		public int x, y;

		public Vector2Int(int x, int y) { this.x = x; this.y = y; }
	}
}
