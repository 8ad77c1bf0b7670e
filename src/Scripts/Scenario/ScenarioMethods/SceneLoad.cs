/*
 * Runs the 'sceneLoad' command, which changes to the scene named by 'scene'. When 'scenarioID' is
 * given, it first replaces the loaded scenarios with that one and logs the clear and start events.
 */
namespace Scenario.ScenarioMethods
{

	internal class SceneLoad : ScenarioMethod
	{
		public override string GetID()
		{
			return "sceneLoad";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			// Enum.Parse throws if 'scene' is not an exact AcE_GAMESCENE_TYPE member name.
			AcE_GAMESCENE_TYPE type = (AcE_GAMESCENE_TYPE)System.Enum.Parse(typeof(AcE_GAMESCENE_TYPE), context.GetValue("scene"));
			string scenarioID = context.GetValue("scenarioID");
			if (scenarioID != null)
			{
				// SCENARIO_LOG
				var list = ScenarioLoader.Instance.GetScenarioData();
				// Each currently loaded scenario is logged as cleared before Clear is called and
				// the new scenario is added.
				for (int i = 0; i < list.Count; i++)
				{
					AcSingleton<EventLogger>.Instance.LogScenarioClear(list[i]);
				}

				ScenarioLoader.Instance.Clear();
				ScenarioLoader.Instance.AddScenario(GameDB.scenario.GetScenario(scenarioID));

				AcSingleton<EventLogger>.Instance.LogScenarioStart(GameDB.scenario.GetScenario(scenarioID));
			}

			// 인게임 시나리오 진행 직전
			if (type == AcE_GAMESCENE_TYPE.Ingame)
			{
				// Scenario setup for Ingame runs before the scene change is requested.
				Ingame.InitScenario();
			}

			AcSingleton<AcGameManager>.Instance.ChangeScene(type);
		}

		public override bool Update(JobContext context)
		{
			return true;
		}
	}
}
