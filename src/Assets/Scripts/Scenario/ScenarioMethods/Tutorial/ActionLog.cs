/*
 * Registers the scenario command 'actionLog' as a block method whose Start does nothing and whose
 * Update completes at once.
 */
namespace Scenario.ScenarioMethods.Tutorial
{

	internal class ActionLog : ScenarioMethod
	{
		public override string GetID()
		{
			return "actionLog";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
