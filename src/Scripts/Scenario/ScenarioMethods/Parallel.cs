/*
 * Runs the 'parallel' command: Start binds an anonymous JobQueue built from this job's node to the
 * ScenarioManager and stores it in the context under its hash code string; Update completes at
 * once.
 */
namespace Scenario.ScenarioMethods
{

	internal class Parallel : ScenarioMethod
	{
		public override string GetID()
		{
			return "parallel";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			JobQueue queue = new JobQueue(context.GetJobNode());
			queue.anonymous = true;
			MonoBehaviourInstance<ScenarioManager>.Instance.BindQueue(queue);

			context.SetObject(queue.GetHashCode().ToString(), queue);
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
