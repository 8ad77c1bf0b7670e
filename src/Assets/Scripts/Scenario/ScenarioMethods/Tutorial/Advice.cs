/*
 * Runs the 'advice' command. Start spawns a fresh Advice prefab under the ScenarioManager and
 * configures its AdviceUI from the job's values. Update polls that UI each frame until it reports
 * Finished, then destroys it, and Release hides and destroys it. Each Start creates its own
 * instance, unlike the shared static prefabs of ClickBlock, Cursor and Explain.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{

	public class Advice : ScenarioMethod
	{
		private ScenarioUI.AdviceUI adviceUI;

		public override string GetID()
		{
			return "advice";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			GameObject instance = Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Advice"));
			// Parenting under the ScenarioManager first and then resetting scale and position
			// keeps the prefab at unit scale on the manager's origin.
			instance.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = Vector3.zero;
			instance.name = "Advice";
			adviceUI = instance.GetComponent<ScenarioUI.AdviceUI>();

			// 'ms' is converted to seconds, so 2500 becomes 2.5; 'pivot' and 'trigger' must be
			// exact enum member names because Enum.Parse throws on unknown names.
			adviceUI.SetAdviceUI(
				context.GetValue("text"),
				MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true),
				context.GetValue<float>("ms") / 1000,
				(UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), context.GetValue("pivot")),
				(ScenarioUI.ExplainUI.AdviceTrigger)System.Enum.Parse(typeof(ScenarioUI.ExplainUI.AdviceTrigger), context.GetValue("trigger")),
				context.GetValue<float>("offset")
			);
		}

		public override bool Update(JobContext context)
		{
			// A null adviceUI ends the job at once.
			if (adviceUI == null)
			{
				return true;
			}
			if (adviceUI.Finished)
			{
				Object.Destroy(adviceUI.gameObject);
				return true;
			}

			return false;
		}

		public override void Release()
		{
			adviceUI.Hide();
			Object.Destroy(adviceUI.gameObject);
		}
	}
}
