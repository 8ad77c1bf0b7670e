/*
 * Runs the 'shake' command, which moves the ScenarioManager's transform vertically in a damped
 * sine wave for 'ms' milliseconds, with x held at 0.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{

	internal class Shake : ScenarioMethod
	{
		private float duration;
		private float startTime;
		private float endTime;
		private float fq;
		private float speed;
		private int level;

		public override string GetID()
		{
			return "shake";
		}

		protected override bool IsBlockMethod()
		{
			return false;
		}

		public override void Start(JobContext context)
		{
			duration = context.GetValue<float>("ms") * 0.001f;
			startTime = Time.time;
			endTime = Time.time + duration;
			fq = context.GetValue<float>("fq");
			speed = context.GetValue<float>("speed");
			level = context.GetValue<int>("level");
		}

		public override bool Update(JobContext context)
		{
			if (endTime <= Time.time)
				return true;

			float time = Time.time - startTime;

			float x = 0;

			// The amplitude halves every 1/speed seconds: with level 2 and speed 1 the peak offset
			// is 20 at the start and 10 after one second, and fq is the angular frequency in
			// radians per second.
			float y = Mathf.Sin(time * fq) * Mathf.Pow(0.5f, time * speed) * 10f * level;

			MonoBehaviourInstance<ScenarioManager>.Instance.transform.localPosition = new Vector3(x, y, 0);

			return false;
		}
	}
}
