/*
 * Registers the 'sync' command as a block method that does nothing and completes on its first
 * Update.
 */
namespace Scenario.ScenarioMethods
{

	internal class Sync : ScenarioMethod
	{
		public override string GetID()
		{
			return "sync";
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
