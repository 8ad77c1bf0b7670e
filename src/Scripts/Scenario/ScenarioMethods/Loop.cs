/*
 * Runs the 'loop' command, which binds a new JobQueue for this job's node to the ScenarioManager
 * and enqueues the node again while the switch named by 'switch' reads 'true'.
 */
namespace Scenario.ScenarioMethods
{

	internal class Loop : ScenarioMethod
	{
		private string switchKey;

		public override string GetID()
		{
			return "loop";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			switchKey = context.GetValue("switch");

			var swit = MonoBehaviourInstance<ScenarioManager>.Instance.GetSwitch(switchKey);
			// An unset switch is set to 'true', so the first pass always enqueues the node.
			if(swit == null)
			{
				MonoBehaviourInstance<ScenarioManager>.Instance.SetSwitch(switchKey, "true");
			}

			// false 체크
			if (swit == "false")
			{
				// A switch reading 'false' stops the loop, and no queue is bound.
				return;
			}

			{
				JobQueue queue = new JobQueue(context.GetJobNode());

				// 첫 실행이 나온후부터 스위치 체크
				if (MonoBehaviourInstance<ScenarioManager>.Instance.GetSwitch(switchKey).Equals("true"))
				{
					queue.Enqueue(context.GetJobNode());
				}

				MonoBehaviourInstance<ScenarioManager>.Instance.BindQueue(queue);
			}
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
