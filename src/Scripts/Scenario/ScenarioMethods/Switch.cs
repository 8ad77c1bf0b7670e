/*
 * Runs the 'switch' command, storing the string 'value' under the switch 'id' in the
 * ScenarioManager; Update completes on the first call.
 */
namespace Scenario.ScenarioMethods
{

	internal class Switch : ScenarioMethod
	{
		public override string GetID()
		{
			return "switch";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			MonoBehaviourInstance<ScenarioManager>.Instance.SetSwitch(context.GetValue("id"), context.GetValue("value"));
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
