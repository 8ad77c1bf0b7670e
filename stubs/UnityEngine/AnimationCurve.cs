// Stand-in for UnityEngine.AnimationCurve (Unity engine): evaluates its keys as cubic Hermite segments, clamped at the ends.
using System;
using System.Linq;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			// Ends always clamp here; Unity's preWrapMode and postWrapMode can also loop or
			// ping-pong a curve.
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
					+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
