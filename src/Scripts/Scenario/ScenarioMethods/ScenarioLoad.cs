/*
 * Runs the 'scenarioLoad' command, which looks up one scenario by 'id' in GameDB and passes it as
 * a one-element list to the ScenarioManager's ReloadScenarios.
 */
using BlackSurvival.Model;
using System.Collections.Generic;

namespace Scenario.ScenarioMethods
{
	internal class ScenarioLoad : ScenarioMethod
	{
		public override string GetID()
		{
			return "scenarioLoad";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			List<ScenarioInfo> scenario = new List<ScenarioInfo>();
			scenario.Add(GameDB.scenario.GetScenario(context.GetValue("id")));

			MonoBehaviourInstance<ScenarioManager>.inst.ReloadScenarios(scenario);
		}
	}
}
