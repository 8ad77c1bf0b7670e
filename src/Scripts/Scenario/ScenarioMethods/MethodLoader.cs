/*
 * Runs the 'methodLoader' command, which registers a method group by prefixing 'namespace', so
 * 'Tutorial' becomes 'Scenario.ScenarioMethods.Tutorial'; Update completes at once.
 */
namespace Scenario.ScenarioMethods
{
	internal class MethodLoader : ScenarioMethod
	{
		public override string GetID()
		{
			return "methodLoader";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			string nameSpace = context.GetValue("namespace");
			MonoBehaviourInstance<ScenarioManager>.Instance.AddMethodGroup("Scenario.ScenarioMethods." + nameSpace);
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
