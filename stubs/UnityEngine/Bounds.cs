// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Bounds also has Contains, Intersects, Expand and equality operators, which this stub
	/// lacks.
	/// </summary>
	[Serializable]
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = new Vector3(Mathf.Min(min.x, point.x), Mathf.Min(min.y, point.y), Mathf.Min(min.z, point.z));
			Vector3 hi = new Vector3(Mathf.Max(max.x, point.x), Mathf.Max(max.y, point.y), Mathf.Max(max.z, point.z));
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}
}
