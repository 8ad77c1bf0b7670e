/*
 * Runs the 'wait' command, which blocks for 'ms' milliseconds: Start sets the deadline, so 1500 ms
 * gives Time.time + 1.5, and Update completes once Time.time reaches it.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
	internal class Wait : ScenarioMethod
	{
		private float endTime;

		public override string GetID()
		{
			return "wait";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			float duration = context.GetValue<float>("ms") * 0.001f;
			endTime = Time.time + duration;
		}

		public override bool Update(JobContext context)
		{
			if (endTime <= Time.time)
				return true;

			return false;
		}
	}
}
