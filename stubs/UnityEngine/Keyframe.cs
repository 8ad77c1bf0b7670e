// Stand-in for UnityEngine.Keyframe (Unity engine): a key of an AnimationCurve, with its tangents.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}
}
